/*
 * Lets the user handle a head model with gestures. On enable, it resets the head's pose and
 * listens for drag begin, drag end and pinch. Each drag begin chooses whether that drag moves or
 * spins the head, based on how far the finger is from the head. Drag end removes both handlers.
 * Pinch scales the head between 50 and 500, and ChangeVisor rotates the visor open or closed over
 * one second. cullPlane is active only while this component is enabled.
 */
using System;
using System.Collections;
using UnityEngine;

public class EasterEggAstronaut : MonoBehaviour
{
	public GameObject VisorObject;
	public GameObject ALLHEAD;
	/// <summary>
	/// Converts screen pixels to UI root units: activeHeight / Screen.height. For example, 1536 /
	/// 768 = 2.
	/// </summary>
	public float worldScale;
	public Camera ARCamera;
	public GameObject cullPlane;
	private int cullMask;

	// Use this for initialization
	private void Start()
	{
		UIRoot uiRoot = FindObjectOfType(typeof(UIRoot)) as UIRoot;
		this.worldScale = uiRoot.activeHeight / (float)Screen.height;
	}

	private void ToggleVisor()
	{
		StartCoroutine(this.ChangeVisor());
	}

	/// <summary>
	/// Uses realtimeSinceStartup, so the tween does not depend on Time.timeScale. Closing goes from
	/// -90° to 0°, and opening goes from 0° to -90°.
	/// </summary>
	private IEnumerator ChangeVisor()
	{
		Vector3 eulerAngles = this.VisorObject.transform.localRotation.eulerAngles;
		bool isClosing = false;
		// The closed endpoint reads back as about 270° Euler x, seldom exactly, so the nearest whole
		// degree is compared. Any other angle starts an opening.
		if (Mathf.RoundToInt(eulerAngles.x) == 270)
		{
			isClosing = true;
		}
		else
		{
			isClosing = false;
		}
		float startTime = Time.realtimeSinceStartup;
		float tweenTime = 1f;
		float fracPassed = 0f;
		while (fracPassed < 1f)
		{
			fracPassed = (Time.realtimeSinceStartup - startTime) / tweenTime;
			if (isClosing)
			{
				this.VisorObject.transform.localRotation = Quaternion.Euler((-90f + fracPassed * 90f) * Vector3.right);
			}
			else
			{
				this.VisorObject.transform.localRotation = Quaternion.Euler(fracPassed * -90f * Vector3.right);
			}
			yield return null;
		}
		// The last frame's fraction can go past 1, so the rotation is set exactly to the end
		// angle.
		this.VisorObject.transform.localRotation = Quaternion.Euler((!isClosing) ? (Vector3.right * -90f) : Vector3.zero);
	}

	/// <summary>
	/// The head's yaw in degrees. It starts at 180 and SpinMe keeps it between 90 and 270.
	/// </summary>
	private float xRot = 180f;

	private void OnEnable()
	{
		this.ALLHEAD.transform.localPosition = Vector3.zero;
		this.ALLHEAD.transform.localScale = Vector3.one * 200f;
		this.ALLHEAD.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
		this.xRot = 180f;
		// OnDragMove is not subscribed here. BeginMove adds either MoveMe or SpinMe for each drag.
		FingerGestures.OnDragBegin += new FingerGestures.DragBeginEventHandler(this.BeginMove);
		FingerGestures.OnDragEnd += new FingerGestures.DragEndEventHandler(this.DragEnd);
		FingerGestures.OnPinchMove += new FingerGestures.PinchMoveEventHandler(this.SizeMe);
		this.cullPlane.SetActive(true);
	}

	private void OnDisable()
	{
		// Removes MoveMe and SpinMe as well, in case the component is disabled during a drag.
		FingerGestures.OnDragBegin -= new FingerGestures.DragBeginEventHandler(this.BeginMove);
		FingerGestures.OnDragMove -= new FingerGestures.DragMoveEventHandler(this.MoveMe);
		FingerGestures.OnDragMove -= new FingerGestures.DragMoveEventHandler(this.SpinMe);
		FingerGestures.OnPinchMove -= new FingerGestures.PinchMoveEventHandler(this.SizeMe);
		FingerGestures.OnDragEnd -= new FingerGestures.DragEndEventHandler(this.DragEnd);
		this.cullPlane.SetActive(false);
	}

	private void DragEnd(Vector2 fingerPos)
	{
		FingerGestures.OnDragMove -= new FingerGestures.DragMoveEventHandler(this.MoveMe);
		FingerGestures.OnDragMove -= new FingerGestures.DragMoveEventHandler(this.SpinMe);
	}

	private void BeginMove(Vector2 fingerPos, Vector2 startPos)
	{
		// Turns the touch into an offset from the screen centre in UI units. Example: on a
		// 1024×768 screen with worldScale 2, a touch at (612, 384) becomes (200, 0). That is not
		// under 200 from a head at the origin, so the drag spins.
		fingerPos -= new Vector2(Screen.width / 2, Screen.height / 2);
		fingerPos *= this.worldScale;
		if (Vector3.Distance(fingerPos, this.ALLHEAD.transform.localPosition) < 200f)
		{
			FingerGestures.OnDragMove += new FingerGestures.DragMoveEventHandler(this.MoveMe);
		}
		else
		{
			FingerGestures.OnDragMove += new FingerGestures.DragMoveEventHandler(this.SpinMe);
		}
	}

	private void SpinMe(Vector2 fingerPos, Vector2 delta)
	{
		// Dragging right lowers the yaw. The clamps stop the head turning more than 90° either
		// side of its starting 180°.
		this.xRot += -delta.x;
		if (this.xRot < 90f)
		{
			this.xRot = 90f;
		}
		if (this.xRot > 270f)
		{
			this.xRot = 270f;
		}
		this.ALLHEAD.transform.localRotation = Quaternion.Euler(0f, this.xRot, 0f);
	}

	private void MoveMe(Vector2 fingerPos, Vector2 delta)
	{
		this.ALLHEAD.transform.localPosition += new Vector3(delta.x, delta.y, 0f) * this.worldScale;
	}

	private void SizeMe(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
	{
		float scale = this.ALLHEAD.transform.localScale.x;
		// Pinch delta is scaled by 0.05, so a delta of 100 adds 5 to the scale.
		scale += delta * 0.05f;
		if (scale < 50f)
		{
			scale = 50f;
		}
		if (scale > 500f)
		{
			scale = 500f;
		}
		this.ALLHEAD.transform.localScale = Vector3.one * scale;
	}
}
