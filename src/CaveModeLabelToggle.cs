/*
 * Shows the label object while isDown is true and hides it otherwise.
 */
using UnityEngine;

public class CaveModeLabelToggle : MonoBehaviour
{
	public GameObject mLabels;
	
	public void Toggle( bool isDown )
	{
		mLabels.SetActive(isDown);
	}
}
