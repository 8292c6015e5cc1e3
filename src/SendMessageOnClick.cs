/*
 * Sends the configured message to the target on click, or on every frame Escape is held if
 * TriggerOnEscape is set.
 */
using UnityEngine;

public class SendMessageOnClick : MonoBehaviour
{
	public GameObject target;
	public string messageToSend;

	public bool TriggerOnEscape;

	// Update is called once per frame
	void Update ()
	{
		if(TriggerOnEscape && Input.GetKey(KeyCode.Escape))
		{
			OnClick();
		}
	}

	void OnClick()
	{
		if(target)
		{
			target.SendMessage(messageToSend, SendMessageOptions.DontRequireReceiver);
		}
	}
}
