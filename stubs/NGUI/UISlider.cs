// Stand-in for NGUI's UISlider (UI library): a value from 0 to 1; a change, by code or by a touch
// or a drag along the slider's collider, sends functionName with the value to eventReceiver.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	float mValue;

	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, mValue, SendMessageOptions.DontRequireReceiver);
		}
	}

	// The touched point across the collider's width sets the value.
	void OnPress(bool isPressed)
	{
		if (isPressed) Follow(UICamera.lastHit.point);
	}

	void OnDrag(Vector2 delta)
	{
		Follow(UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition));
	}

	void Follow(Vector3 point)
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box == null) return;
		Vector3 local = transform.InverseTransformPoint(point);
		sliderValue = (local.x - box.center.x) / box.size.x + 0.5f;
	}
}
