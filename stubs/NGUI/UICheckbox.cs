// Stand-in for NGUI's UICheckbox (UI library): a click flips it, shows or hides its check mark
// and sends functionName with the new state to eventReceiver.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	public GameObject checkSprite;
	public bool startsChecked;
	bool mChecked;

	void Awake()
	{
		mChecked = startsChecked;
		if (checkSprite != null) checkSprite.SetActive(mChecked);
	}

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			mChecked = value;
			if (checkSprite != null) checkSprite.SetActive(value);
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnClick() { isChecked = !mChecked; }
}
