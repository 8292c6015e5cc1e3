using UnityEngine;
public class GyroControllah : MonoBehaviour {

	private Quaternion anchorRotation;

	void Start () {
		Input.gyro.enabled = true;
		anchorRotation = Quaternion.identity;
	}


	// Update is called once per frame
	void Update () {
		
		transform.rotation = GetRot() * anchorRotation;
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			SetAnchor();
		}
	}
	
	private Quaternion GetRot ()
	{	
		Quaternion attitude = Input.gyro.attitude;
		return new Quaternion(attitude.x, attitude.y, -attitude.z, -attitude.w) * Quaternion.AngleAxis(-90, Vector3.forward);
	}

	// CaveMode sends this on entering, so the view starts from the way the device points.
	void ResetOrientation() {
		SetAnchor();
	}

	private void SetAnchor ()
	{
		anchorRotation = Quaternion.Inverse(GetRot());
	}
}
