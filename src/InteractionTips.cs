/*
 * Each frame, shows the first child while MainController is fullscreen and not in node video, and
 * hides it otherwise. Start requires a child at index 0.
 */
using UnityEngine;

public class InteractionTips : MonoBehaviour {
	
	private GameObject mChild;

	// Use this for initialization
	void Start () {
		mChild = transform.GetChild (0).gameObject;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if (mChild.activeSelf == false && MainController.instance.isFullscreen && !MainController.instance.isNodeVideo) {
			mChild.SetActive (true);
		}
		
		if (mChild.activeSelf) {
			if (!MainController.instance.isFullscreen || MainController.instance.isNodeVideo) {
				mChild.SetActive (false);
			}
		}
	}

}
