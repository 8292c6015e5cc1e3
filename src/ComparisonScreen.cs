/*
 * Runs a two-slot planet comparison panel. Tapping a planet fills the left slot if it is empty,
 * otherwise the right slot, and tapping a planet that already fills a slot clears that slot.
 * Tapping a slot's window hides that slot, or shows its last planet again. Once both slots are
 * filled, Compare writes the ratios in both directions and raises the center window. The slot
 * flags and selections are shared by all methods, and UpdateColors turns them into tints on the
 * planet buttons. The whole panel is switched off while MainController's ScalarObjects is
 * inactive, and it is reset when ScalarObjects becomes active again.
 */
using UnityEngine;

public class ComparisonScreen : MonoBehaviour {
	public UILabel leftName, rightName;
	public UILabel leftInfo, rightInfo;
	public UILabel leftCompare, rightCompare;

	/// <summary>
	/// Starts true, so the first frame in which ScalarObjects is inactive deactivates the children.
	/// </summary>
	private bool isShowing = true;

	/// <summary>
	/// The strings are shown as written in the info windows, and the doubles feed the ratios in
	/// Compare. The Sun's year and day are 0, but they never reach a division, because Compare
	/// shows n/a whenever either slot holds the Sun.
	/// </summary>
	struct PlanetInfo {
		public string name;
		public string diameter;
		public string mass;
		public string year;
		public string day;
		public string gravity;

		public double compareDiameter, compareMass, compareYear, compareDay, compareGravity;
	}

	/// <summary>
	/// Each name must match a case in UpdateColors. The Sun's name is also checked in Compare, and
	/// Update maps collider names to these entries.
	/// </summary>
	PlanetInfo INFO_SUN		= new PlanetInfo { name = "Sun",		diameter = "1,391,000 km",			mass = "1.989 x 10³⁰ kg",		year = "n/a",			day = "n/a",			gravity = "274.0 m/s²",		compareDiameter = 1391000.0, 	compareMass = 1.989e30		, compareYear = 0,		compareDay = 0,		compareGravity = 274.0};
	PlanetInfo INFO_MERCURY = new PlanetInfo { name = "Mercury",	diameter = "4,879 km",				mass = "3.3010 x 10²³ kg",		year = "88.0 Days",		day = "4,222.6 Hours",	gravity = "3.7 m/s²",		compareDiameter = 4879.0, 		compareMass = 3.301e23		, compareYear = 88,		compareDay = 4222.6,	compareGravity = 3.7};
	PlanetInfo INFO_VENUS	= new PlanetInfo { name = "Venus",		diameter = "12,104 km",				mass = "4.8673 x 10²⁴ kg",		year = "224.7 Days",	day = "2,802 Hours",	gravity = "8.9 m/s²",		compareDiameter = 12104.0, 		compareMass = 4.8673e24		, compareYear = 224.7, 	compareDay = 2802.0, 	compareGravity = 8.9};
	PlanetInfo INFO_EARTH	= new PlanetInfo { name = "Earth",		diameter = "12,756 km",				mass = "5.9722 x 10²⁴ kg",		year = "365.25 Days",	day = "24 Hours",		gravity = "9.8 m/s²",		compareDiameter = 12756.0, 		compareMass = 5.9722e24		, compareYear = 365.25, compareDay = 24, 		compareGravity = 9.8};
	PlanetInfo INFO_MARS	= new PlanetInfo { name = "Mars",		diameter = "6,792 km",				mass = "6.4169 x 10²³ kg",		year = "687 Days",		day = "24.7 Hours",		gravity = "3.7 m/s²", 		compareDiameter = 6792.0, 		compareMass = 6.4169e23		, compareYear = 687, 	compareDay = 24.7, 		compareGravity = 3.7};
	PlanetInfo INFO_JUPITER	= new PlanetInfo { name = "Jupiter",	diameter = "142,984 km",			mass = "1.8981 x 10²⁷ kg",		year = "4,331 Days",	day = "9.9 Hours",		gravity = "23.1 m/s²", 		compareDiameter = 142984.0, 	compareMass = 1.8981e27		, compareYear = 4331, 	compareDay = 9.9, 		compareGravity = 23.1};
	PlanetInfo INFO_SATURN	= new PlanetInfo { name = "Saturn",		diameter = "120,536 km",			mass = "5.6832 x 10²⁶ kg",		year = "10,747 Days",	day = "10.7 Hours",		gravity = "9.0 m/s²", 		compareDiameter = 120536.0, 	compareMass = 5.6832e26		, compareYear = 10747, 	compareDay = 10.7, 		compareGravity = 9.0};
	PlanetInfo INFO_URANUS	= new PlanetInfo { name = "Uranus",		diameter = "51,118 km",				mass = "8.6810 x 10²⁵",			year = "30,589 Days",	day = "17.2 Hours",		gravity = "8.7 m/s²", 		compareDiameter = 51118.0, 		compareMass = 8.681e25		, compareYear = 30589, 	compareDay = 17.2,		compareGravity = 8.7};
	PlanetInfo INFO_NEPTUNE	= new PlanetInfo { name = "Neptune",	diameter = "49,528 km",				mass = "1.0241 x 10²⁶",			year = "59,800 Days",	day = "16.1 Hours",		gravity = "11 m/s²", 		compareDiameter = 49528.0, 		compareMass = 1.0241e26	, compareYear = 59800, compareDay = 16.1, 		compareGravity = 11};
	PlanetInfo INFO_PLUTO	= new PlanetInfo { name = "Pluto",		diameter = "2,390 km",				mass = "1.3090 x 10²² kg",		year = "90,588 Days",	day = "153.3 Hours",	gravity = "0.6 m/s²", 		compareDiameter = 2390.0, 		compareMass = 1.309e22		, compareYear = 90588, 	compareDay = 153.3, 	compareGravity = 0.6};

	/// <summary>
	/// Each starts as a default struct with a null name, so tapping a window does nothing until a
	/// planet has been picked. A Hide keeps the value, which lets a window tap bring it back.
	/// </summary>
	private PlanetInfo selectedLeft, selectedRight;
	/// <summary>
	/// setLeft and setRight are true while that slot shows a planet. Every Show and Hide method
	/// sets or clears one of them.
	/// </summary>
	private bool setLeft, setRight, isTweening;

	/// <summary>
	/// Starts with both slots showing placeholder text and the center window lowered.
	/// </summary>
	void Start() {
		HideLeft();
		HideRight();

		HideCenter();
	}

	void Update() {
		// Acts only when ScalarObjects changes state, not on every frame, so the reset below runs
		// once for each return.
		if (isShowing && !MainController.instance.ScalarObjects.activeSelf) {
			isShowing = false;

			foreach (Transform child in transform) {
				child.gameObject.SetActive(false);
			}
		}
		else if (!isShowing && MainController.instance.ScalarObjects.activeSelf) {
			// On return, both slots are cleared first so the panel starts empty, and then the
			// children are reactivated.
			HideLeft();
			HideRight();

			HideCenter();

			isShowing = true;

			foreach (Transform child in transform) {
				child.gameObject.SetActive(true);
			}
		}

		// The UI camera is tested first, and the main camera's planets only when that ray hits
		// nothing. A window in front of a planet therefore takes the tap.
		if (Input.GetMouseButtonDown(0)) {
			RaycastHit hit;

			if (Physics.Raycast(UICamera.mainCamera.ScreenPointToRay(Input.mousePosition), out hit)) {
				switch(hit.collider.name) {
				case "LeftWindow":
					// If the slot is filled, this hides it and keeps the selection. If it is
					// empty, this shows the last selection again, if there was one.
					if (setLeft)
						HideLeft();
					else if(!string.IsNullOrEmpty(selectedLeft.name))
						ShowLeft();

					break;
						
				case "RightWindow":
					if (setRight)
						HideRight();
					else if(!string.IsNullOrEmpty(selectedRight.name))
						ShowRight();

					break;
				}
			}
			else if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
				switch(hit.collider.name) {
				case "0-Sun":
					SetInfo(INFO_SUN);
					break;
				case "1-Mercury":
					SetInfo(INFO_MERCURY);
					break;
				case "2-Venus":
					SetInfo(INFO_VENUS);
					break;
				case "3-Earth":
					SetInfo(INFO_EARTH);
					break;
				case "4-Mars":
					SetInfo(INFO_MARS);
					break;
				case "5-Jupiter":
					SetInfo(INFO_JUPITER);
					// Picking Jupiter or Saturn also turns off its matching tapMe hint object.
					tapMe1.SetActive(false);
					break;
				case "6-Saturn":
					SetInfo(INFO_SATURN);
					tapMe2.SetActive(false);
					break;
				case "7-Uranus":
					SetInfo(INFO_URANUS);
					break;
				case "8-Neptune":
					SetInfo(INFO_NEPTUNE);
					break;
				case "9-Pluto":
					SetInfo(INFO_PLUTO);
					break;
				}
			}
		}
	}

	/// <summary>
	/// The left slot is checked first for a repeat tap. Trace: Earth fills left; Mars fills right
	/// and a comparison runs; Venus then replaces Mars on the right; tapping Earth clears left, and
	/// the next planet tapped fills left.
	/// </summary>
	private void SetInfo(PlanetInfo info) {
		if (setLeft && selectedLeft.name == info.name) {
			HideLeft();
			return;
		}

		if (setRight && selectedRight.name == info.name) {
			HideRight();
			return;
		}

		if (!setLeft) {
			selectedLeft = info;

			ShowLeft();
		}
		else {
			selectedRight = info;

			ShowRight();
		}

		// ShowLeft and ShowRight already raise the center window when both slots are set. This
		// call also fills in the ratio text.
		if (setLeft && setRight)
			Compare();

		UpdateColors();
	}

	/// <summary>
	/// Indexed 0 to 9 in order from Sun to Pluto, so it needs at least ten entries.
	/// </summary>
	public UISprite[] tapablesBackgrounds;

	/// <summary>
	/// Every button is reset to white and then retinted. The right tint is applied after the left
	/// one, so it wins if both slots name the same planet.
	/// </summary>
	private void UpdateColors() {
		foreach (var item in tapablesBackgrounds) {
			item.color = Color.white;
		}

		if (setLeft) {
			switch(selectedLeft.name) {
			case "Sun":
				// Orange (1, 0.5, 0) marks the left slot's planet.
				tapablesBackgrounds[0].color = new Color(1f, 0.5f, 0f);
				break;
			case "Mercury":
				tapablesBackgrounds[1].color = new Color(1f, 0.5f, 0f);
				break;
			case "Venus":
				tapablesBackgrounds[2].color = new Color(1f, 0.5f, 0f);
				break;
			case "Earth":
				tapablesBackgrounds[3].color = new Color(1f, 0.5f, 0f);
				break;
			case "Mars":
				tapablesBackgrounds[4].color = new Color(1f, 0.5f, 0f);
				break;
			case "Jupiter":
				tapablesBackgrounds[5].color = new Color(1f, 0.5f, 0f);
				break;
			case "Saturn":
				tapablesBackgrounds[6].color = new Color(1f, 0.5f, 0f);
				break;
			case "Uranus":
				tapablesBackgrounds[7].color = new Color(1f, 0.5f, 0f);
				break;
			case "Neptune":
				tapablesBackgrounds[8].color = new Color(1f, 0.5f, 0f);
				break;
			case "Pluto":
				tapablesBackgrounds[9].color = new Color(1f, 0.5f, 0f);
				break;
			}
		}

		if (setRight) {
			switch (selectedRight.name) {
			case "Sun":
				// Magenta (1, 0, 1) marks the right slot's planet.
				tapablesBackgrounds[0].color = new Color(1f, 0f, 1f);
				break;
			case "Mercury":
				tapablesBackgrounds[1].color = new Color(1f, 0f, 1f);
				break;
			case "Venus":
				tapablesBackgrounds[2].color = new Color(1f, 0f, 1f);
				break;
			case "Earth":
				tapablesBackgrounds[3].color = new Color(1f, 0f, 1f);
				break;
			case "Mars":
				tapablesBackgrounds[4].color = new Color(1f, 0f, 1f);
				break;
			case "Jupiter":
				tapablesBackgrounds[5].color = new Color(1f, 0f, 1f);
				break;
			case "Saturn":
				tapablesBackgrounds[6].color = new Color(1f, 0f, 1f);
				break;
			case "Uranus":
				tapablesBackgrounds[7].color = new Color(1f, 0f, 1f);
				break;
			case "Neptune":
				tapablesBackgrounds[8].color = new Color(1f, 0f, 1f);
				break;
			case "Pluto":
				tapablesBackgrounds[9].color = new Color(1f, 0f, 1f);
				break;
			}
		}
	}

	public GameObject tapMe1, tapMe2;

	/// <summary>
	/// Above 1,000,000 gives "&gt;1 million". Above 1000 gives no decimals, so 333043.4 becomes
	/// "333043". Above 1 gives one decimal, so 11.209 becomes "11.2". Above about 0.00001 gives
	/// five decimals, so 0.089213 becomes "0.08921". An exact 1 gives "1.00000". Anything smaller,
	/// including 0, gives "&lt; 1/100,000".
	/// </summary>
	private string FormatNumber(double val) {
		if (val > 1000000)
			return ">1 million";
		else if (val > 1000)
			return string.Format("{0:0.}", val);
		else if (val > 1)
			return string.Format("{0:0.0}", val);
		else if (val > 0.00001f)
			return string.Format("{0:0.00000}", val);
		else
			return "< 1/100,000";
	}

	private void Compare() {
		// There are five rows, in the info window's order: diameter, mass, year, day, gravity. The
		// left text is left divided by right. Example: Earth on the left and Mars on the right
		// gives a gravity row of 9.8 / 3.7 = 2.65, shown as "x 2.6".
		leftCompare.text = string.Format("x {0}\nx {1}\nx {2}\nx {3}\nx {4}", 
			FormatNumber(selectedLeft.compareDiameter/selectedRight.compareDiameter),
			FormatNumber(selectedLeft.compareMass/selectedRight.compareMass),
			(selectedLeft.name == INFO_SUN.name || selectedRight.name == INFO_SUN.name) 
				? "n/a" 
				: FormatNumber(selectedLeft.compareYear/selectedRight.compareYear),
			(selectedLeft.name == INFO_SUN.name || selectedRight.name == INFO_SUN.name) 
				? "n/a" 
				: FormatNumber(selectedLeft.compareDay/selectedRight.compareDay),
			FormatNumber(selectedLeft.compareGravity/selectedRight.compareGravity));

		// This is the same layout with the ratio inverted. For the same pair, the gravity row is
		// 3.7 / 9.8 = 0.37755, shown as "x 0.37755".
		rightCompare.text = string.Format("x {0}\nx {1}\nx {2}\nx {3}\nx {4}", 
		    FormatNumber(selectedRight.compareDiameter/selectedLeft.compareDiameter),
		    FormatNumber(selectedRight.compareMass/selectedLeft.compareMass),
		    (selectedLeft.name == INFO_SUN.name || selectedRight.name == INFO_SUN.name) 
				? "n/a" 
				: FormatNumber(selectedRight.compareYear/selectedLeft.compareYear),
			(selectedLeft.name == INFO_SUN.name || selectedRight.name == INFO_SUN.name) 
				? "n/a"  
				: FormatNumber(selectedRight.compareDay/selectedLeft.compareDay),
		    FormatNumber(selectedRight.compareGravity/selectedLeft.compareGravity));

		// Raises the center window so the ratios are visible.
		ShowCenter();
	}

	/// <summary>
	/// Windows are shown or hidden only by setting their localPosition. A y of -1500 is the shown
	/// height.
	/// </summary>
	public Transform leftWindow, rightWindow, centerWindow;

	/// <summary>
	/// The left window is moved to (-2400, -1500). Its info shows diameter, mass, year, day and
	/// gravity, one per line. The center window comes up only if the right slot is already set.
	/// </summary>
	private void ShowLeft() {
		setLeft = true;
		leftWindow.transform.localPosition = new Vector3(-2400, -1500, 0);

		if (setRight)
			ShowCenter();

		leftName.text = selectedLeft.name;
		leftInfo.text = string.Format("{0} \n{1} \n {2}\n {3}\n {4}",
			selectedLeft.diameter, selectedLeft.mass, selectedLeft.year, selectedLeft.day, selectedLeft.gravity);

		UpdateColors();
	}

	private void ShowRight() {
		setRight = true;
		rightWindow.transform.localPosition = new Vector3(2400, -1500, 0);

		if (setLeft)
			ShowCenter();

		rightName.text = selectedRight.name;
		rightInfo.text = string.Format("{0} \n{1} \n {2}\n {3}\n {4}",
			selectedRight.diameter, selectedRight.mass, selectedRight.year, selectedRight.day, selectedRight.gravity);

		UpdateColors();
	}

	/// <summary>
	/// Clears only the flag, so selectedLeft survives for a later window tap. It lowers the center
	/// window, because a comparison needs both slots, and it puts back the localized placeholder
	/// text. The left window's position is not changed.
	/// </summary>
	private void HideLeft() {
		setLeft = false;

		HideCenter();

		UpdateColors();

		leftInfo.text = LanguageAssets.GetText("compare_tap");
		leftName.text = LanguageAssets.GetText("none");
	}

	private void HideRight() {
		setRight = false;

		HideCenter();

		UpdateColors();

		rightInfo.text = LanguageAssets.GetText("compare_tap");
		rightName.text = LanguageAssets.GetText("none");
	}
		
	private void ShowCenter() {
		centerWindow.transform.localPosition = new Vector3(0, -1500, 0);
	}

	/// <summary>
	/// A y of -2150 is the hidden height for the center window, 650 units below the shown height.
	/// </summary>
	private void HideCenter() {
		centerWindow.transform.localPosition = new Vector3(0, -2150, 0);
	}
}
