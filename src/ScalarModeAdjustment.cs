/*
 * Each frame, parents this object under the placemat anchor while the placemat tracker is in use
 * and under the default anchor otherwise, snapping it to that anchor's origin and rotation.
 */
using UnityEngine;

public class ScalarModeAdjustment : MonoBehaviour {
	
	public Transform placematPosition;
	public Transform defaultPosition;
	
	// Update is called once per frame
	void Update () {

		if(PlacematTrackerBehaviour.usingPlacemat)
		{
			if(transform.parent != placematPosition)
			{
				transform.parent = placematPosition;
				transform.localPosition = Vector3.zero;
				transform.localRotation = Quaternion.identity;
			}
		}
		else
		{
			if(transform.parent != defaultPosition)
			{
				transform.parent = defaultPosition;
				transform.localPosition = Vector3.zero;
				transform.localRotation = Quaternion.identity;
			}
		}

	}
}
