/*
 * Sets the colour and size of the planet, probe, scalar and solar-system buttons every frame from
 * which MainController object groups are active. While MainController reports tweening objects,
 * LateUpdate greys the planet, probe and scalar icons and backgrounds instead of calling
 * UpdateButtons. UpdateButtons keeps a latched flag for each group. Until that group has been seen
 * active with a tracker known and no viewer open, its button pulses in colour and scale. After
 * that it is green while the group is active and white otherwise, and locked scalar and solar
 * buttons stay gray at normal scale.
 */
using UnityEngine;

public class ExploreTabColor : MonoBehaviour {

	public UISprite PlanetIconBackground;
	public UISprite ProbeIconBackground;
	public UISprite ScalarIconBackground;
	public UISprite SolarIconBackground;

	public UIWidget PlanetIcon;
	public UIWidget ProbeIcon;
	public UIWidget ScalarIcon;
	public UIWidget SolarIcon;

	/// <summary>
	/// This class sets these flags but never clears them, so once a group's flag is set its button
	/// stops pulsing for the life of the component.
	/// </summary>
	private bool planetsShown;
	private bool probesShown;
	private bool scalarShown;
	private bool solarShown;

	void LateUpdate() {
		if (MainController.IsTweeningObjects()) {
			PlanetIconBackground.color = ScalarIcon.color = ProbeIcon.color = PlanetIcon.color = ScalarIconBackground.color = ProbeIconBackground.color = Color.gray;
		} else {
			UpdateButtons();
		}
		// Hide the solar system icon frame.
		SolarIconBackground.gameObject.SetActive (MainController.instance.ScalarObjects.activeSelf == false);
	}

	// Updates button the colors for Planets, Probes, Scalars and Solar System.
	// It will flash when the respective set of objects is instantiated for the first time and then
	// will stay green when it is opened.
	public void UpdateButtons() {
		bool isPlanets = MainController.instance.PlanetObjects.activeSelf;
		bool isProbes = MainController.instance.ProbeObjects.activeSelf;
		bool isScalars = MainController.instance.ScalarObjects.activeSelf;
		bool isSolarSystem = MainController.instance.SolarSystemObjects.activeSelf;
		bool isScalarUnlocked = MainController.instance.ScalarUnlockable.isUnlocked;
		bool isSolarSystemUnlocked = MainController.instance.SolarSystemUnlockable.isUnlocked;

		// A group only counts as seen when at least one tracker is known and neither the viewer
		// nor the viewer picture is open, so opening a group behind the viewer does not stop its
		// pulse.
		bool objectIsInScene = (MainController.knownTrackers.Count > 0 && MainController.instance.TheViewer.activeSelf == false && MainController.instance.TheViewerPicture.activeSelf == false);

		planetsShown = (planetsShown || (objectIsInScene && isPlanets));
		probesShown = (probesShown || (objectIsInScene && isProbes));
		scalarShown = (scalarShown || (objectIsInScene && isScalars));
		solarShown = (solarShown || (objectIsInScene && isSolarSystem));

		// Calculate the animating bump scale
		Vector3 bumpScale = Vector3.one * (1 + 0.05f * Mathf.Cos (2 * Time.realtimeSinceStartup));
		// Calculate the animating bump flash colour
		Color flashColor = new Color (1, 0.75f + 0.25f * Mathf.Cos (2 * Time.realtimeSinceStartup), 1);
		
		// Update button colours
		Color green = Color.green;
		// flashColor keeps red and blue at 1 while green runs from 0.5 to 1, and bumpScale runs
		// from 0.95 to 1.05. Both follow cos(2t) of real time, so one pulse takes about 3.14
		// seconds, even when timeScale is zero.
		Color white = Color.white;
		Color gray = Color.gray;

		{ // Update Planet colours
			Color planetFillColor;
			if (planetsShown) {
				planetFillColor = isPlanets ? green : white;
			} else {
				planetFillColor = flashColor;
			}
			PlanetIcon.color = PlanetIconBackground.color = planetFillColor;
		}

		{ // Update Probe colours
			Color probeFillColor;
			if (probesShown) {
				probeFillColor = isProbes ? green : white;
			} else {
				probeFillColor = flashColor;
			}
			ProbeIcon.color = ProbeIconBackground.color = probeFillColor;
		}

		{ // Update Scalar colours
			Color scalarFillColor;
			// The lock check comes before the latch, so a locked group shows gray even if its
			// objects were already seen.
			if (isScalarUnlocked) {
				if (scalarShown) {
					scalarFillColor = isScalars ? green : white;
				} else {
					scalarFillColor = flashColor;
				}
			} else {
				scalarFillColor = gray;
			}
			ScalarIcon.color = ScalarIconBackground.color = scalarFillColor;
		}

		{ // Update Solar System colours
			Color solarSystemFillColor;
			if (isSolarSystemUnlocked) {
				if (solarShown) {
					solarSystemFillColor = isSolarSystem ? green : white;
				} else {
					solarSystemFillColor = flashColor;
				}
			} else {
				solarSystemFillColor = gray;
			}
			SolarIcon.color = SolarIconBackground.color = solarSystemFillColor;
		}



		// Update button sizes
		PlanetIconBackground.transform.localScale = (planetsShown ? Vector3.one : bumpScale);
		ProbeIconBackground.transform.localScale = (probesShown ? Vector3.one : bumpScale);
		ScalarIconBackground.transform.localScale = ((scalarShown || !isScalarUnlocked) ? Vector3.one : bumpScale);
		SolarIconBackground.transform.localScale = ((solarShown || !isSolarSystemUnlocked) ? Vector3.one : bumpScale);

	}
}
