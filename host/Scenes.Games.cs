/*
 * Builds the astronaut and cosmonaut heads, the size comparison screen and the alignment game, and
 * hands their parts to main or to their own controllers. HeadUi reads bodies and comparisonTapMe,
 * and Head reads arCamera, so those must be set earlier. The comparison screen is laid out in
 * large units and shrunk by its scale. AlignmentUi places ten planets by screen fractions and
 * wires the start, end and close buttons through HideShowOnClick.
 */
using UnityEngine;

/// <summary>
/// The size comparison's windows, the astronaut and cosmonaut heads, and the alignment game.
/// </summary>
public static partial class Scenes
{
	static void HeadUi()
	{
		// Both heads are built by the same Head layout, differing only in name.
		main.AstronautCode = Head("AstronautHead");
		main.AstronautCode2 = Head("CosmonautHead");

		ComparisonScreen compare = Build.Make("Comparison", ui, 0, 0, -10).AddComponent<ComparisonScreen>();
		// Its windows sit at thousands of units; the screen is a fifth of that.
		compare.transform.localScale = Vector3.one * 0.2f;
		GameObject c = compare.gameObject;
		// The windows sit at x ±2400 and y -1500, which the 0.2 scale puts at ±480 and -300.
		compare.leftWindow = CompareWindow("LeftWindow", c, -2400, out compare.leftName, out compare.leftInfo);
		compare.rightWindow = CompareWindow("RightWindow", c, 2400, out compare.rightName, out compare.rightInfo);
		compare.centerWindow = Build.Make("CenterWindow", c, 0, -2150).transform;
		compare.leftCompare = Build.Label("LeftCompare", compare.centerWindow.gameObject, string.Empty, -300, 0);
		compare.rightCompare = Build.Label("RightCompare", compare.centerWindow.gameObject, string.Empty, 300, 0);
		compare.tapablesBackgrounds = new UISprite[10];
		// Needs at least ten entries in bodies. The marks run from x -2250 to 2250 in steps of 500
		// at y 1800, that is from -450 to 450 at y 360 after scaling.
		for (int i = 0; i < 10; i++) compare.tapablesBackgrounds[i] = Build.Make(bodies[i] + "Mark", c, -2250 + 500 * i, 1800).AddComponent<UISprite>();
		compare.tapMe1 = comparisonTapMe[0];
		compare.tapMe2 = comparisonTapMe[1];
	}

	/// <summary>
	/// Hands back the title and info labels through out parameters, placed 250 above and 50 below
	/// the window's centre. The window gets a 1200 by 700 collider.
	/// </summary>
	static Transform CompareWindow(string name, GameObject parent, float x, out UILabel title, out UILabel info)
	{
		GameObject window = Build.Make(name, parent, x, -1500);
		window.AddComponent<BoxCollider>().size = new Vector3(1200, 700, 0);
		title = Build.Label(name + "Name", window, string.Empty, 0, 250);
		info = Build.Label(name + "Info", window, string.Empty, 0, -50);
		return window.transform;
	}

	static GameObject Head(string name)
	{
		GameObject window = Hidden(Window(Build.Make(name, ui, 0, 0, -90)));
		EasterEggAstronaut head = window.AddComponent<EasterEggAstronaut>();
		head.ALLHEAD = Build.Make(name + "Model", window);
		head.VisorObject = Build.Make(name + "Visor", head.ALLHEAD);
		head.ARCamera = arCamera;
		// Behind the head's buttons and in front of the rest, so a touch meant for the head never
		// reaches the map.
		head.cullPlane = Hidden(Build.Make(name + "CullPlane", window, 0, 0, 10));
		// The plane starts hidden, and its 4000 by 4000 collider covers the whole screen once
		// shown.
		head.cullPlane.AddComponent<BoxCollider>().size = new Vector3(4000, 4000, 0);
		Build.Label(name + "Hud", window, string.Empty, -400, 300).gameObject.AddComponent<UILabelGibberish>();
		// ToggleVisor goes to the window itself, which carries the EasterEggAstronaut.
		Build.Button(name + "VisorButton", window, 400, -300, window, "ToggleVisor", "VISOR");
		Closer(name + "Close", window, 400, 330, "X");
		return window;
	}

	static void AlignmentUi()
	{
		GameObject game = Hidden(Window(Build.Make("AlignmentGame", ui, 0, 0, -40)));
		AlignmentGame align = game.AddComponent<AlignmentGame>();
		game.AddComponent<AudioSource>();
		align.pop = Sound("pop");
		align.cheer = Sound("cheer");
		// A new list is made here, and each planet's PositionByScreen is added to it in body
		// order.
		align.planets = new System.Collections.Generic.List<PositionByScreen>();
		for (int i = 0; i < 10; i++)
		{
			GameObject planet = Build.Make("Align" + bodies[i], game);
			planet.AddComponent<UISprite>();
			// Each planet is touched through a 40-unit sphere collider and has a hidden child
			// named "check".
			planet.AddComponent<SphereCollider>().radius = 40;
			Hidden(Build.Make("check", planet));
			PositionByScreen place = planet.AddComponent<PositionByScreen>();
			place.setX = place.setY = true;
			// Columns take i % 5, giving x fractions -0.32, -0.16, 0, 0.16 and 0.32. The first
			// five planets go in the row at 0.15 and the rest at -0.15, so i = 7 lands at (0,
			// -0.15).
			place.positionByX = -0.32f + 0.16f * (i % 5);
			place.positionByY = i < 5 ? 0.15f : -0.15f;
			align.planets.Add(place);
		}
		// The start prompt is visible at first and the end prompt hidden. START sends StartGame to
		// the game object.
		align.startPrompt = Build.Make("AlignStart", game, 0, 0, -200);
		Build.Button("AlignGo", align.startPrompt, 0, -300, game, "StartGame", "START");
		align.endPrompt = Hidden(Build.Make("AlignEnd", game, 0, 0, -200));
		Build.Label("AlignEndLabel", align.endPrompt, "All lined up!", 0, 320);
		align.endTime = Build.Label("AlignTime", align.endPrompt, string.Empty, 0, 270);
		// Shows must come first: it always adds a component, and Hides then reuses that one, so
		// one click shows the first list and hides the second.
		Hides(Shows(Build.Button("AlignDone", align.endPrompt, 0, -300, null, null, "DONE"), mainMenu), game);
		Hides(Shows(Build.Button("AlignClose", game, 440, 330, null, null, "X", 80, 80), mainMenu), game);
		Hides(Shows(Build.Button("AlignButton", mainMenu, 100, -200, null, null, "LINE UP"), game), mainMenu);

		// Editor helpers that act when set: a ring of markers, evenly scaled.
		GameObject ring = Build.Make("Ring", nodes, 0, 3, 0);
		// The ring sits 3 units up under nodes with four marker children.
		ring.AddComponent<MakeCircle>();
		ring.AddComponent<ScaleSet>();
		for (int i = 0; i < 4; i++) Build.Make("RingMarker" + i, ring);
	}
}
