/*
 * Builds the cave scene far behind the map at z -5000 and wires every part into one CaveMode
 * component, which main then holds. The camera hangs from a pivot placed at the sky's centre and
 * starts disabled, with both gyro controllers also disabled. Four bodies sit 50 units round that
 * centre, each with a cave node and a label that stays in place while the pivot turns. The cave
 * window, arrows, d-pad, gyro button, slider and labels checkbox send their messages to the cave
 * or d-pad objects. CaveUi reads main, ui, viewer and mainMenu, so those must already be built,
 * and viewer must have a child named ViewerBack.
 */
using UnityEngine;

/// <summary>
/// The cave mode: a sphere round a camera of its own, far from the map, with nodes about it, and
/// its UI: arrows, the d-pad, the gyro button, labels and transparency.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// The index also chooses the symbol: entry 0 gets Star, entry 2 gets Moon and the rest get
	/// Planet. The loop below reads four entries.
	/// </summary>
	static readonly string[] caveBodies = { "Sun", "Earth", "Moon", "Jupiter" };

	static void CaveUi()
	{
		CaveMode cave = Build.Make("CaveMode", null).AddComponent<CaveMode>();
		main.caveMode = cave;
		// The sphere, its nodes and labels stay put while the pivot turns the camera.
		GameObject sky = Build.Make("CaveSky", null, 0, 0, -5000);
		// The pivot sits at the same point as the sky, so turning it turns the camera about the
		// sphere's centre.
		GameObject pivot = Build.Make("CavePivot", null, 0, 0, -5000);
		cave.cameraPivot = pivot.transform;
		GameObject camera = Build.Make("CaveCamera", pivot);
		Camera caveCamera = camera.AddComponent<Camera>();
		// When enabled, depth 1 makes this camera draw after depth-0 cameras.
		caveCamera.enabled = false;
		caveCamera.depth = 1;
		camera.AddComponent<GyroController>().CameraPivot = pivot;
		camera.GetComponent<GyroController>().enabled = false;
		camera.AddComponent<GyroControllah>().enabled = false;
		cave.CaveCamera = camera;
		cave.theSphere = Build.Make("CaveSphere", sky).AddComponent<Renderer>();
		// Takes whichever light already exists when this runs.
		cave.MainLights = new[] { Object.FindObjectOfType<Light>() };
		// Built under the pivot, so the cave light turns with the camera.
		cave.mLights = Hidden(Build.Make("CaveLights", pivot));
		Build.Make("CaveLight", cave.mLights).AddComponent<Light>();

		// The nodes round the camera: ahead, right, behind and left.
		GameObject labels = Hidden(Build.Make("CaveNodeLabels", sky));
		for (int i = 0; i < 4; i++)
		{
			// Rotating (0,0,50) by 90° steps about y gives (0,0,50), (50,0,0), (0,0,-50) and
			// (-50,0,0) for i = 0 to 3.
			Vector3 at = Quaternion.Euler(0, 90 * i, 0) * new Vector3(0, 0, 50);
			GameObject body = Build.Body("Cave" + caveBodies[i], sky, at.x, at.y, at.z, 10);
			CaveNode node = body.AddComponent<CaveNode>();
			node.isCaveNode = true;
			NodeData.Symbol symbol = i == 0 ? NodeData.Symbol.Star : i == 2 ? NodeData.Symbol.Moon : NodeData.Symbol.Planet;
			node.mNodeData = Data(caveBodies[i], symbol, symbol, null, Model(caveBodies[i] + "CaveModel"));
			Engine.MakePrefab(node.mNodeData.mModelSecondaryViewerPrefab);
			// Label takes only x and y, so z is added afterwards; each label sits 8 units above
			// its body.
			Build.Label("Cave" + caveBodies[i] + "Label", labels, caveBodies[i], at.x, at.y + 8).transform.localPosition += new Vector3(0, 0, at.z);
		}

		GameObject caveUi = Hidden(Window(Build.Make("CaveUI", ui)));
		cave.CaveModeUI = caveUi;
		cave.MainMenuUI = mainMenu;
		cave.Viewer = viewer;
		// Find returns nothing if viewer lacks a child named ViewerBack, and GetComponent then
		// fails.
		cave.ViewerReturnButton = viewer.transform.Find("ViewerBack").GetComponent<UIButtonMessage>();
		// The 4000 by 4000 collider in front of the viewer catches touches anywhere while this
		// block is shown.
		cave.ViewerControlBlock = Hidden(Build.Make("ViewerControlBlock", viewer, 0, 0, -200));
		cave.ViewerControlBlock.AddComponent<BoxCollider>().size = new Vector3(4000, 4000, 0);
		cave.fadeSprite = Build.Make("CaveFade", ui, 0, 0, -600).AddComponent<UISprite>();
		// The fade starts as fully transparent black.
		cave.fadeSprite.color = Color.black.WithAlpha(0);
		Arrow("LeftArrow", caveUi, -440, cave.gameObject, "LeftArrowDown", "LeftArrowUp");
		Arrow("RightArrow", caveUi, 440, cave.gameObject, "RightArrowDown", "RightArrowUp");
		Build.Button("CaveExit", caveUi, -440, 330, cave.gameObject, "ExitCaveMode", "EXIT");

		// The button sends no message of its own. The checkbox sends Toggle to the cave object,
		// where CaveModeLabelToggle holds the labels.
		UICheckbox labelsToggle = Build.Button("LabelsCheckbox", caveUi, 440, 330, null, null, "LABELS").AddComponent<UICheckbox>();
		labelsToggle.eventReceiver = cave.gameObject;
		labelsToggle.functionName = "Toggle";
		cave.gameObject.AddComponent<CaveModeLabelToggle>().mLabels = labels;
		// The slider gets a 400 by 40 collider so it can be touched, and reports changes as
		// TransSliderChange.
		UISlider clear = Build.Make("SphereSlider", caveUi, 0, -330).AddComponent<UISlider>();
		clear.gameObject.AddComponent<BoxCollider>().size = new Vector3(400, 40, 0);
		clear.eventReceiver = cave.gameObject;
		clear.functionName = "TransSliderChange";

		// The d-pad: a press on its dongle, then a drag, turns the camera.
		GameObject dpad = Build.Button("DPad", caveUi, -350, -250, null, null, null, 150, 150);
		GyroCameraController pad = Build.Make("DPadControl", caveUi).AddComponent<GyroCameraController>();
		pad.cInner = camera;
		pad.caveModeController = cave;
		pad.dPadDongle = Build.Make("DPadDongle", dpad).AddComponent<UISprite>();
		// The gyro button sends EnableGyro to the d-pad control rather than to the cave.
		pad.GyroButton = Build.Button("GyroButton", caveUi, 350, -250, pad.gameObject, "EnableGyro", "GYRO");
		pad.TryMoving = Hidden(Build.Label("TryMoving", caveUi, "Try moving your device around!", 0, 150).gameObject);
		pad.Viewer = viewer;

		cave.movePrompt = Hidden(Build.Label("MovePrompt", caveUi, "Look around! Turn with the arrows.", 0, 200).gameObject);
		cave.caveModeTutorial = Hidden(Window(Build.Make("CaveTutorial", ui, 0, 0, -80)));
		// The first tutorial and the cave tutorial are the same window.
		cave.initialTutorial = cave.caveModeTutorial;
		Build.Label("CaveTutorialLabel", cave.caveModeTutorial, "You are in a cave of stars. Tap a body to learn more.", 0, 60);
		Closer("CaveTutorialOk", cave.caveModeTutorial, 0, -330, "OK");
		cave.TapMeTutorial = new[] { Build.Label("CaveTapMe", caveUi, "Tap a glowing body!", 0, 260).gameObject };
		Build.Button("CaveButton", mainMenu, 100, -50, cave.gameObject, "EnterCaveMode", "CAVE");
	}

	// A button held down: one message on the press, another on the release.
	static void Arrow(string name, GameObject parent, float x, GameObject target, string down, string up)
	{
		// Only "LeftArrow" shows "<"; any other name shows ">". The arrow is 100 wide and 200
		// tall.
		GameObject arrow = Build.Button(name, parent, x, -250, target, down, name == "LeftArrow" ? "<" : ">", 100, 200);
		// The message Build.Button added now fires on press, and a second one fires on release.
		arrow.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnPress;
		UIButtonMessage release = arrow.AddComponent<UIButtonMessage>();
		release.target = target;
		release.functionName = up;
		release.trigger = UIButtonMessage.Trigger.OnRelease;
	}
}
