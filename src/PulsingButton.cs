/*
 * Pulses a button's scale, and optionally its green channel, with a cosine while enabled. A click
 * stops the pulse, and disabling restores the captured scale and a white colour.
 */
using UnityEngine;

public class PulsingButton : MonoBehaviour {
	UIWidget mSprite;
	public bool pulseColor;
	
	Vector3 startScale = Vector3.one;
	
	void OnEnable () {
		// Captured on every enable, so the pulse works from whatever scale the object has at that
		// moment.
		startScale = transform.localScale;
		mSprite = GetComponentInChildren<UISprite>();
		if (mSprite == null) {
			mSprite = GetComponentInChildren<UITexture>();
		}
	}
	
	void Update () {
		// A fully transparent widget counts as hidden: it neither pulses nor reacts to clicks.
		if (mSprite && mSprite.color.a == 0) {
			return;
		}
		// Scale swings between 0.95 and 1.05 of startScale with a period of π seconds. It uses
		// real time, so it keeps moving when the time scale is zero.
		transform.localScale = startScale * (1 + 0.05f * Mathf.Cos(2 * Time.realtimeSinceStartup));
		if (pulseColor && mSprite) {
			mSprite.color = new Color(1, (0.75f + 0.25f * Mathf.Cos(2 * Time.realtimeSinceStartup)), 1);
		}
	}	
	void OnClick () {
		if (mSprite && mSprite.color.a == 0) {
			return;
		}
		enabled = false;
	}
	void OnDisable () {
		transform.localScale = startScale;
		if (pulseColor && mSprite) {
			mSprite.color = Color.white;
		}
	}
}
