using UnityEngine;

public class SSTDisableCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		// Collider stays active only in calendar map mode; toggled only on change.
		if(GetComponent<Collider>().enabled)
		{
			if(MainController.instance.MapMode != MainController.MapModeVersions.SSCalender)
			{
				GetComponent<Collider>().enabled = false;
			}
		}
		else
		{
			if(MainController.instance.MapMode == MainController.MapModeVersions.SSCalender)
			{
				GetComponent<Collider>().enabled = true;
			}
		}
	}
}
