/*
 * Switches the Vuforia camera between front and back and toggles a highlight object on each flip.
 * When the button is disabled, the camera returns to the back.
 */
using UnityEngine;
using Vuforia;

public class ReverseCameraButton : MonoBehaviour {

	public GameObject highLight;

	void OnEnable () {
		highLight.SetActive(false);
	}
	
	void OnDisable () {
		SetCamera(CameraDevice.CameraDirection.CAMERA_BACK);
	}

	public void FlipCamera() 
	{
		if (CameraDevice.Instance.GetCameraDirection () == CameraDevice.CameraDirection.CAMERA_FRONT)
			SetCamera (CameraDevice.CameraDirection.CAMERA_BACK);
		else
			SetCamera (CameraDevice.CameraDirection.CAMERA_FRONT);
		// The highlight is cleared on every enable and toggles on each flip from then on.
		highLight.SetActive(!highLight.activeSelf);
	}
	
	/// <summary>
	/// Changing direction needs a full stop, deinit, init with the new direction and start; asking
	/// for the current direction skips the restart.
	/// </summary>
	void SetCamera (CameraDevice.CameraDirection newDir) {
		if (CameraDevice.Instance.GetCameraDirection () == newDir) {
			return;
		}
		CameraDevice.Instance.Stop ();
		CameraDevice.Instance.Deinit ();
		CameraDevice.Instance.Init (newDir);
		CameraDevice.Instance.Start ();
	}
}
