/*
 * Copies SensorHelper's rotation into this object's local rotation every frame and re-centres a
 * pivot on demand. ResetOrientation waits for SensorHelper.gotFirstValue before anchoring.
 * SetAnchor, which Escape also runs, sets the pivot to the inverse of the current rotation and
 * then turns it to face the same horizontal heading with no pitch.
 */
using UnityEngine;
using System.Collections;

public class GyroController : MonoBehaviour {
	
	public GameObject CameraPivot;
	private int offset = 0;

	// Use this for initialization
	void Start () {
		Debug.Log ("starting rotation");
		SensorHelper.ActivateRotation ();
	}

	// Resets orientation when GyroController is enabled, not every frame.
	void ResetOrientation() {
		StartCoroutine(Recenter());
	}

	private Quaternion anchorRotation = Quaternion.identity;
	IEnumerator Recenter() {
		while (!SensorHelper.gotFirstValue) {
			yield return null;
		}
		Debug.Log ("set anchor on Enable");
		SetAnchor();
	}

	void Update () {
		// Rotation
		transform.localRotation = SensorHelper.rotation;
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			SetAnchor();
		}
	}

	void SetAnchor ()
	{
		anchorRotation = Quaternion.Inverse(SensorHelper.rotation);
		CameraPivot.transform.localRotation = (anchorRotation);
		Vector3 look = CameraPivot.transform.position + CameraPivot.transform.forward;
		look.y = CameraPivot.transform.position.y;
		CameraPivot.transform.LookAt (look);
		Debug.Log ("Pivot mode changed to: " + offset);
	}
}
