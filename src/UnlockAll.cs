/*
 * The tenth click plays the clip and sets both unlock counters to 999 in PlayerPrefs and in the
 * controller.
 */
using UnityEngine;

public class UnlockAll : MonoBehaviour {

	public AudioClip clip;

	private int count = 0;


	void OnClick()
	{
		count++;

		if(count == 10)
		{
			NGUITools.PlaySound(clip);

			PlayerPrefs.SetInt("QNACorrect", 999);
			PlayerPrefs.SetInt("ObjectsViewed", 999);
			MainController.instance.QNACorrect = 999;
		}
	}
}
