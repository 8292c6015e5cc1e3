/*
 * Toggles planet scale mode through flags on pScale, or explains in a sliding helper window why it
 * cannot. Update hides the button's collider, sprite and label whenever the planets are inactive,
 * no tracker is known, or tracking is a demo. It tints the sprite gray while locked, white in
 * original scale and green otherwise.
 */
using UnityEngine;

public class ExploreScaleButton : MonoBehaviour
{
	private UISprite mSprite;
	private UILabel mLabel;
	public GameObject helperWindow;
	public Unlockable scalarUnlock;
	public PlanetScalar pScale;
	public UILabel helperWindowLabel;

	private void Start()
	{
		this.mSprite = GetComponentInChildren<UISprite>();
		// The label is looked up among the parent's children, not this object's.
		this.mLabel = transform.parent.GetComponentInChildren<UILabel>();
	}

	private void OnClick()
	{
		// The checks run in order: locked, no tracker, planets inactive. The first failure shows
		// its message. Only when all pass is setTrue or setOrig raised, depending on isOrig.
		if (!this.scalarUnlock.isUnlocked)
		{
			this.ShowHelperWindow("Scale Mode isn't unlocked yet!\n\nPress \"EXTRA\" to see what other unlockables there are.");
		}
		else if (MainController.knownTrackers.Count == 0)
		{
			this.ShowHelperWindow("Touch after bringing the map into view first!");
		}
		else if (!MainController.instance.PlanetObjects.activeSelf)
		{
			this.ShowHelperWindow("The planets need to be in view first!");
		}
		else if (this.pScale.isOrig)
		{
			this.pScale.setTrue = true;
		}
		else
		{
			this.pScale.setOrig = true;
		}
	}

	/// <summary>
	/// Stops any window tween, removes the tap handler and moves the window off to x 1200 at once,
	/// so no helper stays open after disable.
	/// </summary>
	private void OnDisable()
	{
		iTween.Stop(this.helperWindow);
		FingerGestures.OnTap -= new FingerGestures.TapEventHandler(this.HandleFingerGesturesOnTap);
		this.helperWindow.transform.localPosition = this.helperWindow.transform.localPosition.WithX(1200f);
	}

	private void HideHelperWindow()
	{
		FingerGestures.OnTap -= new FingerGestures.TapEventHandler(this.HandleFingerGesturesOnTap);
		iTween.MoveTo(this.helperWindow, iTween.Hash(new object[]
		    {
		        "x",
		        1200,
		        "islocal",
		        true,
		        "time",
		        0.5f
		    }));
	}

	/// <summary>
	/// Slides the window in to x 0 and listens for taps, so the next tap anywhere slides it back
	/// out.
	/// </summary>
	private void ShowHelperWindow(string message = "durkadurka")
	{
		this.helperWindowLabel.text = message;
		iTween.MoveTo(this.helperWindow, iTween.Hash(new object[]
		    {
		        "x",
		        0,
		        "islocal",
		        true,
		        "time",
		        0.5f
		    }));
		FingerGestures.OnTap += new FingerGestures.TapEventHandler(this.HandleFingerGesturesOnTap);
	}

	private void HandleFingerGesturesOnTap(Vector2 fingerPos)
	{
		this.HideHelperWindow();
	}

	private void Update()
	{
		// The collider's enabled state serves as the visibility flag. Collider, sprite and label
		// change together, and only on a state change.
		if (GetComponent<Collider>().enabled)
		{
			if (!MainController.instance.PlanetObjects.activeSelf || MainController.knownTrackers.Count == 0 || MainController.isTrackingDemo)
			{
				GetComponent<Collider>().enabled = false;
				this.mSprite.enabled = false;
				this.mLabel.enabled = false;
			}
		}
		else if (MainController.instance.PlanetObjects.activeSelf && MainController.knownTrackers.Count != 0 && !MainController.isTrackingDemo)
		{
			GetComponent<Collider>().enabled = true;
			this.mSprite.enabled = true;
			this.mLabel.enabled = true;
		}
		if (this.scalarUnlock.isUnlocked)
		{
			if (this.pScale.isOrig)
			{
				// Each color is written only when it differs from the current one.
				if (this.mSprite.color != Color.white)
				{
					this.mSprite.color = Color.white;
				}
			}
			else if (this.mSprite.color != Color.green)
			{
				this.mSprite.color = Color.green;
			}
		}
		else if (this.mSprite.color != Color.gray)
		{
			this.mSprite.color = Color.gray;
		}
	}
}
