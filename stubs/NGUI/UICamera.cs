// Stand-in for NGUI's UICamera (UI library), the UI's event system: a touch raycasts from this
// camera, and the UI collider hit gets OnPress(true), OnDrag(delta) while the touch moves, then
// OnPress(false) and, when the touch ends on it without having dragged, OnClick.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static UICamera first;
	GameObject pressed;
	Vector3 lastPosition, pressPosition;

	// A touch that moves further than this many pixels drags rather than clicks.
	const float dragThreshold = 40;

	/// <summary>
	/// Where the last UI touch met a collider.
	/// </summary>
	public static RaycastHit lastHit;

	public static Camera mainCamera { get { return first == null ? null : first.GetComponent<Camera>(); } }

	void Awake()
	{
		if (first == null) first = this;
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			pressed = Hit();
			pressPosition = Input.mousePosition;
			if (pressed != null) pressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		}
		else if (Input.GetMouseButton(0) && pressed != null && Input.mousePosition != lastPosition)
			pressed.SendMessage("OnDrag", (Vector2)(Input.mousePosition - lastPosition), SendMessageOptions.DontRequireReceiver);
		else if (Input.GetMouseButtonUp(0) && pressed != null)
		{
			GameObject released = pressed;
			pressed = null;
			released.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			if (Hit() == released && (Input.mousePosition - pressPosition).magnitude < dragThreshold) released.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
		lastPosition = Input.mousePosition;
	}

	GameObject Hit()
	{
		RaycastHit hit;
		if (!Physics.Raycast(GetComponent<Camera>().ScreenPointToRay(Input.mousePosition), out hit)) return null;
		lastHit = hit;
		return hit.collider.gameObject;
	}
}
