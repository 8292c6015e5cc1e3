/*
 * Hides its own object once the moon is reported shown, checking every frame.
 */
using UnityEngine;

public class LunarTapMe : MonoBehaviour 
{
	void Update()
	{
		if(MoonInViewer.IsMoonShown)
			this.gameObject.SetActive(false);
	}
}
