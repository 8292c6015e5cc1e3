/*
 * Drives a moon lighting view from a slider. The slider position turns the light source and picks
 * a localized phase label, which fades out, changes its text and fades back in. After five idle
 * seconds, Update spins the slider on its own at rotationSpeed degrees per second.
 */
using UnityEngine;

public class MoonPanel : MonoBehaviour {
	public UISlider slider;
	public Transform lightSource;
	public UILabel moonPhase;
	public GameObject moon;
	public string defaultLayer = "MoonLayer";
	public float rotationSpeed = 60;
	float timeIdle = 0;
	float rotation = 0;
	string textToSet = string.Empty;

	// Use this for initialization
	void Start () {
		slider.gameObject.SetLayerRecursively(LayerMask.NameToLayer("Default"));
		moon.layer = LayerMask.NameToLayer(defaultLayer);
	}
	void OnEnable () {
		moonPhase.alpha = 0;
	}
	
	// Update is called once per frame
	void Update () {
		timeIdle += Time.deltaTime;
		if (timeIdle >= 5f) {
			rotation += Time.deltaTime * rotationSpeed;
			rotation %= 360;
			slider.sliderValue = rotation / 360;
			// Clamping the timer at 5 keeps auto-rotation running on every frame without the idle
			// timer growing without limit.
			timeIdle = 5;
		}
		if (textToSet != moonPhase.text) {
			if (moonPhase.alpha > 0) {
				// At 4 alpha per second, a full fade takes a quarter of a second each way.
				moonPhase.alpha -= Time.deltaTime * 4;
			} else {
				moonPhase.text = textToSet;
			}
		} else {
			if (moonPhase.alpha < 1) {
				moonPhase.alpha += Time.deltaTime * 4;
			}
		}
	}

	public void OnSliderChange (float p){
		timeIdle = 0;
		rotation = p * 360;
		lightSource.rotation = Quaternion.Euler (0, -180 + rotation, 0);

		// There are eight phase bands, each 0.125 wide and centred on a multiple of 0.125. For
		// example, p 0.3 falls below 0.3125 and gets moon_2. Both ends, below 0.0625 and from
		// 0.9375 up, share moon_0.
		if (p < 0.0625f) {
			textToSet = LanguageAssets.GetText ("moon_0");
		} else if (p < 0.1875f) {
			textToSet = LanguageAssets.GetText ("moon_1");
		} else if (p < 0.3125f) {
			textToSet = LanguageAssets.GetText ("moon_2");
		} else if (p < 0.4375f) {
			textToSet = LanguageAssets.GetText ("moon_3");
		} else if (p < 0.5625f) {
			textToSet = LanguageAssets.GetText ("moon_4");
		} else if (p < 0.6875f) {
			textToSet = LanguageAssets.GetText ("moon_5");
		} else if (p < 0.8125f) {
			textToSet = LanguageAssets.GetText ("moon_6");
		} else if (p < 0.9375f) {
			textToSet = LanguageAssets.GetText ("moon_7");
		} else if (p <= 1.0f) {
			textToSet = LanguageAssets.GetText ("moon_0");
		}
	}
}
