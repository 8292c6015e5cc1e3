using UnityEngine;
using System.Collections;

/// <summary>
/// Turns the inner camera from an on-screen d-pad while the gyro is off. While the gyro is on, it
/// shows TryMoving when the view stays still.
/// </summary>
public class GyroCameraController : MonoBehaviour {

	public float dPadRange = 90;
	public GameObject cInner;
	public CaveMode caveModeController;
	public UISprite dPadDongle;
	public GameObject GyroButton;
	public GameObject TryMoving;
	public GameObject Viewer;

	private float xVal, yVal; // D-Pad absolute values
	private bool isTwisting; // Camera is twisting around its forward axis
	private Vector3 stagnantAngle = Vector3.zero; // Last recorded camera direction, updated whenever the camera moves


	private float tryMovingTimer = 3.0f; // The camera angle will be stagnant for this amount of time before "please move your camera" is shown

	void OnEnable() {
		FingerGestures.OnFingerDown += CheckFingerDown;
		GyroButton.SetActive(false);
	}

	void OnDisable() {
		FingerGestures.OnFingerDown -= CheckFingerDown;
		FingerGestures.OnFingerMove -= CheckFingerMove;
		FingerGestures.OnFingerUp -= CheckFingerUp;
	}

	void CheckFingerDown(int fingerIndex, Vector2 fingerPos) {
		RaycastHit hitInfo;
		// Only a press on the d-pad's collider starts a drag. The down handler is swapped for move
		// and up handlers until release.
		if (Physics.Raycast(UICamera.mainCamera.ScreenPointToRay(Input.mousePosition), out hitInfo) && hitInfo.collider == dPadDongle.transform.parent.GetComponent<Collider>()) {
			FingerGestures.OnFingerDown -= CheckFingerDown;
			FingerGestures.OnFingerMove += CheckFingerMove;
			FingerGestures.OnFingerUp += CheckFingerUp;

			/* Toggle Cardboard Mode */
			// CAUTION: MIGHT HAVE INCOMPATIBILITY ISSUES with both planet/camera rotation and screenshot Quad rotation

			if (caveModeController.mGyro != null) {
				// Touching the d-pad switches the gyro off and hands control back to the d-pad.
				caveModeController.mGyro.enabled = false;
			}

			if (SystemInfo.supportsGyroscope) {
				GyroButton.SetActive(true);
			}

			// Realign inner camera
			cInner.transform.LookAt(cInner.transform.position + cInner.transform.forward);

			// Applies the first touch at once, not on the first move.
			CheckFingerMove(fingerIndex, fingerPos);
		}
	}

	void CheckFingerMove(int fingerIndex, Vector2 fingerPos) {
		// Max distance sphere function:
		Vector3 input = (UICamera.mainCamera.ScreenToWorldPoint(fingerPos) - dPadDongle.transform.parent.position) * 1 / 0.0025f;
		input = input.WithZ(0);
		if (input.sqrMagnitude > dPadRange * dPadRange) {
			input = input.normalized * dPadRange;
		}
		dPadDongle.transform.localPosition = input;
		// xVal runs from -1 to 1 and yVal from -0.5 to 0.5. Full deflection yaws at 60 degrees/s
		// and pitches at 30.
		xVal = input.x / dPadRange;
		yVal = input.y / dPadRange * 0.5f;
	}

	void CheckFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown) {
		FingerGestures.OnFingerMove -= CheckFingerMove;
		FingerGestures.OnFingerUp -= CheckFingerUp;
		FingerGestures.OnFingerDown += CheckFingerDown;
		
		ResetDPadDongle();
	}

	void ResetDPadDongle() {
		dPadDongle.transform.localPosition = Vector3.zero;
		xVal = yVal = 0;
	}

	void Update() {
		if (caveModeController.mGyro == null || caveModeController.mGyro.enabled == false) {
			// If Gyro is not working, turn off the "Try Moving Around" grid.
			if (TryMoving.activeSelf) TryMoving.SetActive(false);

			// Twist the camera when user has pointed straight downwards, for fun
			if (Vector3.Angle(Vector3.up, cInner.transform.up) > 135) {
				StartCoroutine(TwistCamera());
			}

			// Update inner camera every frame
			cInner.transform.Rotate(Vector3.up, xVal * 60 * Time.deltaTime, Space.World);
			// Pitch is held during a twist so the two rotations don't mix.
			if (isTwisting == false) {
				cInner.transform.Rotate(Vector3.right, -yVal * 60 * Time.deltaTime, Space.Self);
			}
		} else if (Viewer.activeSelf) { // If we are viewing a picture
			if (TryMoving.activeSelf) TryMoving.SetActive(false);
		} else {
			// Is the Gyro doing anything?
			if (Vector3.Angle(stagnantAngle, cInner.transform.forward) < 5.0f) {
				// Decrement countdown until "Try Moving" will open
				tryMovingTimer -= Time.deltaTime;
				if (tryMovingTimer <= 0) {
					// The first countdown lasts 3 s. Later ones wait 10 s after movement, or 300 s
					// after TryMoving was shown.
					tryMovingTimer = 300.0f; // Don't check the gyro for 300 more seconds after a TryMoving sequence.
					StartCoroutine(WaitForMovement());
				}
			} else {
				// Reset tryMovingTimer and change stagnantAngle
				stagnantAngle = cInner.transform.forward;
				// Moving more than 5 degrees records the new direction and restarts the wait.
				tryMovingTimer = 10f;
			}
		}
	}

	// Shows the TryMoving split view thing, until you move and disables itself
	IEnumerator WaitForMovement() {
		TryMoving.SetActive(true);
		// Ends on 5 degrees of movement, gyro off, a tap, or the viewer opening.
		while (Vector3.Angle(stagnantAngle, cInner.transform.forward) < 5.0f && caveModeController.mGyro.enabled) {
			// Exit when user taps screen
			if (Input.GetMouseButtonDown(0)) break;
			if (Viewer.activeSelf) break;
			yield return null;
		}
		TryMoving.SetActive(false);
	}

	// Called when the user taps the button.
	void EnableGyro() {
		caveModeController.mGyro.enabled = true;
		GyroButton.SetActive(false);

		// Set OnFinger functions to Press and Hold; taken off first, as a release already put it back
		FingerGestures.OnFingerMove -= CheckFingerMove;
		FingerGestures.OnFingerUp -= CheckFingerUp;
		FingerGestures.OnFingerDown -= CheckFingerDown;
		FingerGestures.OnFingerDown += CheckFingerDown;
		
		// Reset the sphere
		ResetDPadDongle();
	}

	// Twist the camera half a turn in half a second, to have fun.
	IEnumerator TwistCamera() {
		if (isTwisting) yield break;
		isTwisting = true;
		// Waits one frame before turning.
		yield return null;
		float twistTime = 0.5f;
		// The loop stops once less than one frame's time remains. The remainder is applied
		// afterwards, so the total is 360 × 0.5 = 180 degrees.
		while (twistTime > Time.deltaTime) {
			twistTime -= Time.deltaTime;
			cInner.transform.Rotate(Vector3.forward, 360 * Time.deltaTime, Space.Self);
			yield return null;
		}
		cInner.transform.Rotate(Vector3.forward, 360 * twistTime, Space.Self);
		yield return null;

		isTwisting = false;
	}
}
