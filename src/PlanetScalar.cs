/*
 * Switches the sun and nine bodies between their scene-authored sizes and sizes in proportion to
 * the ratios below, where Earth is 1.0. Awake records each body's authored uniform scale and the
 * sun's local position. RevertOriginal restores those values, sets each of the nine planets to
 * local height 1 and hides darkCircles. RevertTrue scales each body by multiplier times its ratio,
 * lifts the planets by their new size, moves the sun and shows darkCircles. Update runs either
 * path once when setOrig or setTrue is set, then clears the flag; disabling the component restores
 * the authored view.
 */
using UnityEngine;

public class PlanetScalar : MonoBehaviour {

	public GameObject SUN;
	public GameObject MERCURY;
	public GameObject VENUS;
	public GameObject EARTH;
	public GameObject MARS;
	public GameObject JUPITER;
	public GameObject SATURN;
	public GameObject URANUS;
	public GameObject NEPTUNE;
	public GameObject PLUTO;

	/// <summary>
	/// Holds the nine bodies other than the sun, in Awake's order. The sun is kept out because both
	/// revert methods set its position directly instead of adjusting its height.
	/// </summary>
	GameObject[] AllPlanets;
	
	/// <summary>
	/// Size ratios with Earth as 1.0. With multiplier 0.1, Jupiter gets a uniform scale of 1.121.
	/// </summary>
	float trueScale_SUN = 109.1f;
	float trueScale_MERCURY = 0.383f;
	float trueScale_VENUS = 0.949f;
	float trueScale_EARTH = 1.0f;
	float trueScale_MARS = 0.532f;
	float trueScale_JUPITER = 11.21f;
	float trueScale_SATURN = 9.45f;
	float trueScale_URANUS = 4.01f;
	float trueScale_NEPTUNE = 3.88f;
	float trueScale_PLUTO = 0.187f;
	
	float origScale_SUN;
	float origScale_MERCURY;
	float origScale_VENUS;
	float origScale_EARTH;
	float origScale_MARS;
	float origScale_JUPITER;
	float origScale_SATURN;
	float origScale_URANUS;
	float origScale_NEPTUNE;
	float origScale_PLUTO;
	
	Vector3 sunposition;

	public GameObject darkCircles;

	void Awake () {
		// Only the x component is read, so an authored non-uniform scale comes back uniform after
		// RevertOriginal.
		origScale_SUN = SUN.transform.localScale.x;
		sunposition = SUN.transform.localPosition;
		origScale_MERCURY = MERCURY.transform.localScale.x;
		origScale_VENUS = VENUS.transform.localScale.x;
		origScale_EARTH = EARTH.transform.localScale.x;
		origScale_MARS = MARS.transform.localScale.x;
		origScale_JUPITER = JUPITER.transform.localScale.x;
		origScale_SATURN = SATURN.transform.localScale.x;
		origScale_URANUS = URANUS.transform.localScale.x;
		origScale_NEPTUNE = NEPTUNE.transform.localScale.x;
		origScale_PLUTO = PLUTO.transform.localScale.x;

		AllPlanets = new GameObject[9]{MERCURY, VENUS, EARTH, MARS, JUPITER, SATURN, URANUS, NEPTUNE, PLUTO};
	}

	public bool isOrig = true;
	public float multiplier = 0.1f;

	/// <summary>
	/// Relies on Awake having captured the original values, because RevertOriginal writes them
	/// back.
	/// </summary>
	void OnDisable () {
		RevertOriginal();
		darkCircles.SetActive(false);
	}
	
	public bool setOrig;
	public bool setTrue;
	
	/// <summary>
	/// The two public flags work as one-shot triggers: each is cleared before its action runs, so
	/// the action fires once per set.
	/// </summary>
	void Update () {
		if (setOrig) {
			setOrig = false;
			RevertOriginal();
		}
		if (setTrue) {
			setTrue = false;
			RevertTrue();
		}
	}
	
	void RevertOriginal () {
		isOrig = true;
		SUN.transform.localScale = Vector3.one * origScale_SUN;
		SUN.transform.localPosition = sunposition;
		MERCURY.transform.localScale = Vector3.one * origScale_MERCURY;
		VENUS.transform.localScale = Vector3.one * origScale_VENUS;
		EARTH.transform.localScale = Vector3.one * origScale_EARTH;
		MARS.transform.localScale = Vector3.one * origScale_MARS;
		JUPITER.transform.localScale = Vector3.one * origScale_JUPITER;
		SATURN.transform.localScale = Vector3.one * origScale_SATURN;
		URANUS.transform.localScale = Vector3.one * origScale_URANUS;
		NEPTUNE.transform.localScale = Vector3.one * origScale_NEPTUNE;
		PLUTO.transform.localScale = Vector3.one * origScale_PLUTO;
		foreach(GameObject go in AllPlanets) {
			Vector3 v = go.transform.localPosition;
			v.y = 1;
			go.transform.localPosition = v;
		}
		darkCircles.SetActiveRecursively(false);
	}
	void RevertTrue () {
		isOrig = false;
		SUN.transform.localScale = multiplier * Vector3.one * trueScale_SUN;
		// The sun moves one unit left of its stored spot, then along the diagonal (-1, 0, 1)/√2 by
		// half its new scale. With multiplier 0.1 its scale is 10.91, so it shifts about 5.46
		// units along that diagonal, roughly 3.86 left and 3.86 forward.
		SUN.transform.localPosition = sunposition - Vector3.right + (-Vector3.right + Vector3.forward).normalized * multiplier * trueScale_SUN * 0.5f;
		MERCURY.transform.localScale = multiplier * Vector3.one * trueScale_MERCURY;
		VENUS.transform.localScale = multiplier * Vector3.one * trueScale_VENUS;
		EARTH.transform.localScale = multiplier * Vector3.one * trueScale_EARTH;
		MARS.transform.localScale = multiplier * Vector3.one * trueScale_MARS;
		JUPITER.transform.localScale = multiplier * Vector3.one * trueScale_JUPITER;
		SATURN.transform.localScale = multiplier * Vector3.one * trueScale_SATURN;
		URANUS.transform.localScale = multiplier * Vector3.one * trueScale_URANUS;
		NEPTUNE.transform.localScale = multiplier * Vector3.one * trueScale_NEPTUNE;
		PLUTO.transform.localScale = multiplier * Vector3.one * trueScale_PLUTO;

		foreach(GameObject go in AllPlanets) {
			Vector3 v = go.transform.localPosition;
			// Each planet's centre sits half its scale plus 0.1 above local zero. For example,
			// Earth at multiplier 0.1 gets y = 0.1 + 0.05 = 0.15.
			v.y = 0.1f + go.transform.localScale.x * 0.5f;
			go.transform.localPosition = v;
		}

		darkCircles.SetActiveRecursively(true);
	}
}
