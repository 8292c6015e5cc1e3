// Stand-in for NGUI's UICamera (UI library), the UI's event system: a touch raycasts from this
// camera, and the UI collider hit gets OnPress(true), then OnPress(false) and, when the touch ends
// on it, OnClick.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static UICamera first;
	GameObject pressed;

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
			if (pressed != null) pressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		}
		else if (Input.GetMouseButtonUp(0) && pressed != null)
		{
			GameObject released = pressed;
			pressed = null;
			released.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			if (Hit() == released) released.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}

	GameObject Hit()
	{
		RaycastHit hit;
		if (!Physics.Raycast(GetComponent<Camera>().ScreenPointToRay(Input.mousePosition), out hit)) return null;
		lastHit = hit;
		return hit.collider.gameObject;
	}
}
