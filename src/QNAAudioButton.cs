/*
 * Shows this sprite only while the audio source has a clip, moving the source's object to x 0 or x
 * -50 to match. While the clip plays, the button pulses and changes tint; a click toggles
 * playback.
 */
using UnityEngine;

public class QNAAudioButton : MonoBehaviour {
	
	public AudioSource theSource;

	Vector3 startSize;
	UISprite mSprite;
	
	// Use this for initialization
	void Start () {
		mSprite = GetComponent <UISprite>();
		startSize = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		if (theSource.clip == null) {
			// Checking the sprite's enabled state makes the hide or show and the shift happen once
			// per change in clip presence, not every frame.
			if (mSprite.enabled) {
				mSprite.enabled = false;
				theSource.transform.localPosition = theSource.transform.localPosition.WithX(0);
			}
		} else {
			if (!mSprite.enabled) {
				mSprite.enabled = true;
				theSource.transform.localPosition = theSource.transform.localPosition.WithX(-50);
			}
			if (theSource.isPlaying) {
				// sinValue runs from 0 to 1, so the scale ranges from 1.1 to 1.25 of startSize and
				// repeats every 2π/5, about 1.26 seconds.
				float sinValue = (Mathf.Sin(Time.realtimeSinceStartup * 5) + 1)/2;
				transform.localScale = (sinValue * 0.15f + 1.1f) * startSize;
				mSprite.color = Color.white.WithGreen(0.75f).WithRed(0.5f).WithBlue(0.5f);
			} else {
				transform.localScale = startSize;
				mSprite.color = Color.white;
			}
		}
	}
	
	/// <summary>
	/// Play restarts the clip from the source's current position settings, and Stop ends it; the
	/// Update loop then switches the visuals to match.
	/// </summary>
	void OnClick () {
		if (theSource.isPlaying) {
			theSource.Stop();
		} else {
			theSource.Play();
		}
	}
}
