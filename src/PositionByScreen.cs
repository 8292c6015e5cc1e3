/*
 * Keeps this object's local position at a fraction of the screen width and/or height, converted
 * into UIRoot units, plus a fixed offset. The check runs on enable, and also in every LateUpdate
 * when updateEveryFrame is set.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class PositionByScreen : MonoBehaviour {

	public bool setX;
	public float positionByX;
	public int offsetX;
	
	public bool setY;
	public float positionByY;
	public int offsetY;

	UIRoot uiRoot;
	float scaleFactor;

	public bool updateEveryFrame;
	
	// Use this for initialization
	void Start () {
		
	}
	void OnEnable () {
		CheckPosition();
	}

	void LateUpdate () {
		if (updateEveryFrame) {
			CheckPosition();
		}
	}
	
	void CheckPosition() {
		if (uiRoot == null) {
			uiRoot = FindObjectOfType(typeof(UIRoot)) as UIRoot;
		}
		// Converts screen pixels to UIRoot units. With activeHeight 768 on a 1536-pixel-tall
		// screen the factor is 0.5, so positionByX 0.25 on a 2048-pixel width gives x = 256 +
		// offsetX.
		scaleFactor = uiRoot.activeHeight / (float)Screen.height;
		// Both axes are compared whether or not setX and setY are on, but RePosition writes only
		// the enabled axes.
		if (transform.localPosition.x != Screen.width * positionByX * scaleFactor + offsetX) {
			RePosition();
		} else if (transform.localPosition.y != Screen.height * positionByY * scaleFactor + offsetY) {
			RePosition();
		};
	}
	
	void RePosition () {
		Vector3 v = transform.localPosition;
		if (setX) {
			v.x = Screen.width * positionByX * scaleFactor + offsetX;
		}
		if (setY) {
			v.y = Screen.height * positionByY * scaleFactor + offsetY;
		}
		transform.localPosition = v;
	}
}
