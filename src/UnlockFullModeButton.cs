/*
 * Hides this button's collider, sprite and label whenever MainController.knownTrackers is empty,
 * and shows them again once trackers exist while isTrackingDemo is set. isEnabled holds the
 * current state, so each switch runs only when the state changes.
 */
using UnityEngine;

public class UnlockFullModeButton : MonoBehaviour
{
    UISprite mSprite;
    UILabel mLabel;
    Collider mCollider;
    bool isEnabled = true;
	// Use this for initialization
	void Awake ()
    {
        mCollider = this.GetComponent<Collider>();
        mSprite = this.GetComponentInChildren<UISprite>();
        mLabel = this.GetComponentInChildren<UILabel>();
	}
    void OnEnable()
    {
        // Running the check here applies the right state as soon as the object is enabled, without
        // waiting for the next frame.
        Update();
    }
	// Update is called once per frame
	void Update ()
    {
        if (isEnabled)
        {
            if (MainController.knownTrackers.Count == 0)
            {
                DisableMe();
            }
        }
        else
        {
            if (MainController.knownTrackers.Count != 0 && MainController.isTrackingDemo)
            {
                EnableMe();
            }
        }
    }
    void DisableMe()
    {
        isEnabled = false;
        mCollider.enabled = false;
        mSprite.enabled = false;
        mLabel.enabled = false;
    }
    void EnableMe()
    {
        isEnabled = true;
        mCollider.enabled = true;
        mSprite.enabled = true;
        mLabel.enabled = true;
    }
}
