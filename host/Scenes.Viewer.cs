/*
 * Builds the object viewer window, the moon-phase panel and the video loading screen under the UI
 * root, and stores each piece in a field of the main controller so its scripts can reach them. It
 * reads the shared `main` and `ui`, so it must run after MainScene has created both. The viewer's
 * buttons name the controller's object together with a message. The Window and Hidden helpers
 * register each top-level window and start it inactive.
 */
using UnityEngine;

/// <summary>
/// The object viewer with its tabs and buttons, the moon panel and the video loading screen.
/// </summary>
public static partial class Scenes
{
	static GameObject viewer;

	static void ViewerUi()
	{
		// The controller's object is the target that the buttons below are given with each message
		// name such as "SetDataFF". Each of those methods is expected on a component there.
		GameObject m = main.gameObject;
		// Named "Viewer": a lock's key counts as found only under an object of that name.
		viewer = Hidden(Window(Build.Make("Viewer", ui, 0, 0, -20)));
		main.TheViewer = viewer;
		// The picture sits directly under the UI root, beside the viewer rather than inside it,
		// and starts hidden.
		main.TheViewerPicture = Hidden(Build.Make("ViewerPicture", ui));
		UITexture starMap = Build.Make("StarMap", viewer, 0, 0, 10).AddComponent<UITexture>();
		// The drag and pinch area behind the viewer, as large as any screen.
		starMap.gameObject.AddComponent<BoxCollider>().size = new Vector3(4000, 4000, 0);
		ResizeByScreen fit = starMap.gameObject.AddComponent<ResizeByScreen>();
		fit.scaleWidth = fit.scaleHeight = true;
		starMap.gameObject.AddComponent<MaterialScroller>().scrollAmount = new Vector2(0.005f, 0);
		starMap.gameObject.AddComponent<DisableIfNodeVideo>();
		// At depth 20 the background lies behind the star map at 10. The model pivot at -100 is in
		// front of both.
		main.ViewerBackground = Build.Make("ViewerBackground", viewer, 0, 0, 20);
		main.ViewerBackground.AddComponent<Renderer>();

		GameObject pivot = Build.Make("ModelPivot", viewer, 0, 0, -100);
		PositionByScreen place = pivot.AddComponent<PositionByScreen>();
		place.setX = true;
		// The pivot's x follows the screen every frame, starting from -0.2.
		place.positionByX = -0.2f;
		// Full screen moves the model to the middle by changing positionByX.
		place.updateEveryFrame = true;
		main.ViewedObjectModelPivot = pivot.transform;

		main.ViewedObjectName = Build.Label("ViewedName", viewer, string.Empty, 250, 330);
		// There are five slots, one for each icon name. All five share one spot beside the name
		// label.
		main.ViewedObjectIcons = new UISprite[5];
		string[] icons = { "IconAnomaly", "IconStar", "IconSatellite", "IconDwarfPlanet", "IconMoon" };
		for (int i = 0; i < 5; i++) main.ViewedObjectIcons[i] = Build.Make(icons[i], viewer, 60, 330).AddComponent<UISprite>();

		GameObject wing = Build.Make("RightWing", viewer, 250, 0);
		main.ViewerRightWingBackground = wing;
		UIPanel text = Build.Make("TextPanel", wing, 0, 40).AddComponent<UIPanel>();
		// Soft clipping keeps the scrolling fun fact inside a 450 by 400 region. The screen
		// component then rescales its width by 0.4.
		text.clipping = UIDrawCall.Clipping.SoftClip;
		text.clipRange = new Vector4(0, 0, 450, 400);
		UIPanelClipByScreen clip = text.gameObject.AddComponent<UIPanelClipByScreen>();
		clip.useXScale = true;
		clip.xPerc = 0.4f;
		// The scroll view shares the panel's object, and the fun-fact label below is its content.
		main.ViewerTextPanel = text.gameObject.AddComponent<UIScrollView>();
		main.ViewedObjectFunFact = Build.Label("FunFact", text.gameObject, string.Empty);
		// Only the tabs' sprites are kept, so the controller can change how each tab looks.
		main.ViewerBTNBG_ff = Build.Button("FactsTab", wing, -100, 270, m, "SetDataFF", "FACTS").GetComponent<UISprite>();
		main.ViewerBTNBG_st = Build.Button("StatsTab", wing, 100, 270, m, "SetDataS", "STATS").GetComponent<UISprite>();
		GameObject audio = Build.Button("FunFactAudio", wing, 0, -250, m, "ReadFunFact", null, 80, 80);
		// This is the AudioSource that MainScene adds to the controller before ViewerUi runs.
		// Without it, the button would get no voice-over source.
		audio.AddComponent<ViewerAudioButton>().VoiceOverAudio = m.GetComponent<AudioSource>();
		main.ViewerFunFactAudio = audio;

		// The left column holds full screen at the top, previous in the middle and back at the
		// bottom, all at x -480. Next sits at x -20.
		main.ViewerFullScreenButton = Build.Button("FullScreenButton", viewer, -480, 330, m, "ToggleFullScreen", "FULL", 80, 80);
		main.ViewerPrevNodeButton = Build.Button("PrevButton", viewer, -480, 0, m, "PrevNode", "<", 80, 80);
		main.ViewerNextNodeButton = Build.Button("NextButton", viewer, -20, 0, m, "NextNode", ">", 80, 80);
		GameObject back = Build.Button("ViewerBack", viewer, -480, -330, m, "CloseViewer", string.Empty, 120, 80);
		back.AddComponent<ViewerBackButton>();
		// The phone's back key presses the viewer's back button, wherever that leads.
		SendMessageOnClick escape = Build.Make("ViewerEscape", viewer).AddComponent<SendMessageOnClick>();
		// Because the escape object targets the back button, both paths share one handler.
		escape.target = back;
		escape.messageToSend = "OnClick";
		escape.TriggerOnEscape = true;

		// Two ways to turn between a body and its probe.
		GameObject swap = Build.Button("ModelSwap", viewer, -250, -330, null, null, null, 120, 60);
		ModelSwapButton swapper = swap.AddComponent<ModelSwapButton>();
		swapper.foregroundSlider = Build.Make("SwapSlider", swap).transform;
		swapper.content = Build.Make("SwapContent", swap);
		// The moon icon starts hidden while the probe icon shows.
		swapper.moonIcon = Hidden(Build.Make("SwapMoonIcon", swapper.content));
		swapper.otherIcon = Build.Make("SwapProbeIcon", swapper.content);
		// Swapped models appear at the same pivot the viewer uses for its model.
		swapper.spawnPivot = pivot.transform;
		GameObject toggle = Build.Button("ModelToggle", viewer, -250, -250, null, null, null, 120, 60);
		ViewerModelToggleButton toggler = toggle.AddComponent<ViewerModelToggleButton>();
		toggler.foregroundSlider = Build.Make("ToggleSlider", toggle).transform;
		toggler.content = Build.Make("ToggleContent", toggle);

		Build.Make("InteractionTips", viewer, -250, 250).AddComponent<InteractionTips>();
		// Find looks for a direct child named "InteractionTips", so renaming the object above
		// would make it return null.
		Build.Label("TipsText", viewer.transform.Find("InteractionTips").gameObject, "Drag to spin, pinch to zoom.");
		Build.Label("MoonHint", viewer, "Tap FULL on the moon to see its phases!", -250, 300).gameObject.AddComponent<LunarTapMe>();

		// The phases of the moon, shown over a moon in the viewer.
		GameObject moonPanel = Hidden(Window(Build.Make("MoonPanel", ui, 0, 0, -150)));
		// The panel is a separate window under the UI root, not inside the viewer. At depth -150
		// it is placed in front of the viewer's -20.
		main.fullscreenMoonPanel = moonPanel;
		MoonPanel phases = moonPanel.AddComponent<MoonPanel>();
		phases.slider = Build.Make("PhaseSlider", moonPanel, 0, -250).AddComponent<UISlider>();
		// The 600 by 40 collider is the area that takes touches on the phase slider.
		phases.slider.gameObject.AddComponent<BoxCollider>().size = new Vector3(600, 40, 0);
		// Slider events go to the panel's object, where the MoonPanel component lives.
		phases.slider.eventReceiver = moonPanel;
		phases.lightSource = Build.Make("MoonLight", moonPanel).AddComponent<Light>().transform;
		phases.moonPhase = Build.Label("PhaseName", moonPanel, string.Empty, 0, 250);
		phases.moon = Build.Make("PanelMoon", moonPanel);
		Hides(Build.Button("MoonPanelClose", moonPanel, 440, 330, null, null, "X", 80, 80), moonPanel);

		VideoLoadingScreen screen = Build.Make("VideoLoadingScreen", ui, 0, 0, -500).AddComponent<VideoLoadingScreen>();
		// Only the content is registered and hidden. The object holding the VideoLoadingScreen
		// component stays active.
		screen.content = Hidden(Window(Build.Make("VideoLoading", screen.gameObject)));
		Build.Label("VideoLoadingLabel", screen.content, "Loading video...");
	}
}
