using UnityEngine;

public class DisableIfNodeVideo : MonoBehaviour
{
	private UITexture mTexture;
	private Collider mCollider;
    public bool alsoDisableOnMoon; 

	// Use this for initialization
	private void Awake()
	{
		mTexture = GetComponent<UITexture>();
		mCollider = GetComponent<Collider>();
	}

	// Update is called once per frame
	private void LateUpdate()
	{
		// The texture and its collider are only enabled outside node video, and also hidden while
		// the moon is shown when alsoDisableOnMoon is set.
		bool isShown = !MainController.instance.isNodeVideo && !(alsoDisableOnMoon && MoonInViewer.IsMoonShown);
		mCollider.enabled = isShown;
		mTexture.enabled = isShown;
	}
}
