/*
 * Builds the main menu, help screen, explore mode UI and quiz UI, and stores their parts in main's
 * fields. Shows, Hides and Closer attach HideShowOnClick to buttons so a tap shows or hides
 * windows without a message. Most other buttons send a named message to main's object. MenuUi sets
 * mainMenu, which the cave, the alignment game and the store read to add their buttons. ExploreUi
 * reads scalarUnlock, rocketUnlock and planetScalar, so ExtrasUi must run before it.
 */
using UnityEngine;

/// <summary>
/// The main menu, the help screen, the explore mode's UI and the quiz's UI.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// Always adds a new component and sets only the windows to show, so call it before Hides on
	/// the same button.
	/// </summary>
	static GameObject Shows(GameObject button, params GameObject[] show)
	{
		button.AddComponent<HideShowOnClick>().ShowThese = show;
		return button;
	}

	/// <summary>
	/// Reuses a HideShowOnClick already on the button, so one click can both show and hide.
	/// </summary>
	static GameObject Hides(GameObject button, params GameObject[] hide)
	{
		HideShowOnClick click = button.GetComponent<HideShowOnClick>() ?? button.AddComponent<HideShowOnClick>();
		click.HideThese = hide;
		return button;
	}

	/// <summary>
	/// The button sends no message; a tap only hides the given window. The label defaults to
	/// "Close".
	/// </summary>
	static GameObject Closer(string name, GameObject window, float x, float y, string text = "Close")
	{
		return Hides(Build.Button(name, window, x, y, null, null, text), window);
	}

	static void MenuUi()
	{
		// main's object receives the messages of the menu's buttons.
		GameObject m = main.gameObject;
		mainMenu = Window(Build.Make("MainMenu", ui));
		main.MainMenuUI = mainMenu;
		UITexture stars = Build.Make("Stars", mainMenu, 0, 0, 50).AddComponent<UITexture>();
		stars.gameObject.AddComponent<MaterialScroller>().scrollAmount = new Vector2(0.01f, 0);
		ResizeByScreen fit = stars.gameObject.AddComponent<ResizeByScreen>();
		fit.scaleWidth = fit.scaleHeight = true;
		GameObject comet = Build.Make("Comet", null);
		comet.AddComponent<UISprite>();
		// The comet is built without a parent and registered as a prefab, which
		// RandomBackgroundObjects gets as its only choice.
		Engine.MakePrefab(comet);
		RandomBackgroundObjects comets = Build.Make("Comets", mainMenu, 0, 0, 40).AddComponent<RandomBackgroundObjects>();
		comets.spawnRange = 600;
		comets.potentialChildren = new[] { comet };
		comets.starBackground = stars.GetComponent<MaterialScroller>();
		Build.Make("Title", mainMenu, 0, 260).AddComponent<UITexture>().gameObject.AddComponent<LanguageTexture>().textureKey = "title";
		// enableOnLanguage is set, with the "English edition" label as its only target.
		LanguageToggle englishOnly = mainMenu.AddComponent<LanguageToggle>();
		englishOnly.enableOnLanguage = true;
		englishOnly.targets = new[] { Build.Label("EnglishEdition", mainMenu, "English edition", 0, 190).gameObject };

		// EXPLORE sends EnterExploreMode to main, and its PulsingButton has pulseColor set.
		Build.Button("ExploreButton", mainMenu, -300, 100, m, "EnterExploreMode", "EXPLORE").AddComponent<PulsingButton>().pulseColor = true;
		Build.Button("QuizButton", mainMenu, -100, 100, m, "EnterQNAMode", "QUIZ");
		// CaveButton and AlignButton are added by the cave and the alignment game.

		main.BackgroundAudio = Build.Make("Music", null).AddComponent<AudioSource>();
		main.BackgroundAudio.clip = Sound("music");
		main.BackgroundAudio.loop = true;
		// Built with no target and then pointed at itself, so ToggleMusic reaches the
		// BGMMuteToggle on the same button.
		GameObject mute = Build.Button("MusicButton", mainMenu, -100, -200, null, "ToggleMusic", "MUSIC");
		mute.GetComponent<UIButtonMessage>().target = mute;
		BGMMuteToggle toggle = mute.AddComponent<BGMMuteToggle>();
		toggle.bgmSource = main.BackgroundAudio;
		toggle.onSprite = Build.Make("MusicOn", mute).AddComponent<UISprite>();
		Build.Button("LinkButton", mainMenu, 300, -200, null, null, "WEBSITE").AddComponent<InlineURLOnClick>();

		GameObject help = Hidden(Window(Build.Make("Help", ui, 0, 0, -50)));
		main.helpMenuUI = help;
		// When help is enabled, DisableOtherOnEnable is set to disable the main menu.
		help.AddComponent<DisableOtherOnEnable>().targetToDisable = mainMenu;
		Build.Label("HelpLabel", help, "Point the camera at the printed map.", 0, 250);
		// Both lists hold one image; the chart image starts visible and the box art hidden, and
		// MAP and BOX send their messages to main.
		main.AlignImageChart = new System.Collections.Generic.List<GameObject> { Build.Make("AlignChartImage", help, 0, 60).AddComponent<UITexture>().gameObject };
		main.AlignImageBoxArt = new System.Collections.Generic.List<GameObject> { Hidden(Build.Make("AlignBoxArtImage", help, 0, 60).AddComponent<UITexture>().gameObject) };
		Build.Button("ChartAlign", help, -200, -150, m, "SetAlignImagesCharts", "MAP");
		Build.Button("BoxArtAlign", help, 0, -150, m, "SetAlignImagesBoxArts", "BOX");
		Closer("HelpClose", help, 200, -150);
		Shows(Build.Button("HelpButton", mainMenu, 300, -50, null, null, "HELP"), help);
	}

	static void ExploreUi()
	{
		GameObject m = main.gameObject;
		// The explore UI starts hidden, and main keeps it as ExploreModeUI.
		GameObject explore = Hidden(Window(Build.Make("ExploreUI", ui)));
		main.ExploreModeUI = explore;
		ExploreModeUI slide = explore.AddComponent<ExploreModeUI>();
		slide.Brackets = Build.Make("Brackets", explore);
		slide.cullItem = Build.Make("CullItem", explore);
		slide.FadeChart = Build.Make("FadeChart", explore);
		Build.Make("ChartShade", slide.FadeChart).AddComponent<Renderer>();
		slide.HintBar = Build.Make("HintBar", explore, 0, -600);
		main.BottomHintUI = Build.Label("BottomHint", slide.HintBar, string.Empty, 0, 40);
		// The shadow sits 2 units right of and 2 below the hint, copying its text and alpha and
		// starting at alpha 0. ShowScreen's Distinct prints the shared text once.
		UILabel shadow = Build.Label("HintShadow", slide.HintBar, string.Empty, 2, 38);
		shadow.gameObject.AddComponent<CopyText>().copyLabel = main.BottomHintUI;
		shadow.gameObject.AddComponent<CopyAlpha>().target = main.BottomHintUI;
		shadow.alpha = 0;

		// The tab buttons ride in from the left edge.
		GameObject left = Build.Make("LeftButtons", explore, -1066, 0);
		slide.LeftButtons = left;
		ExploreTabColor tabs = explore.AddComponent<ExploreTabColor>();
		// The tabs sit at y 250, 150, 50 and -50 and send their function to main. Each is labelled
		// from its name, so "ScaleTab" shows "SCALE", and its background and icon go into
		// ExploreTabColor.
		tabs.PlanetIconBackground = Tab("PlanetsTab", left, 250, "ShowPlanets", out tabs.PlanetIcon);
		tabs.ProbeIconBackground = Tab("ProbesTab", left, 150, "ShowProbes", out tabs.ProbeIcon);
		tabs.ScalarIconBackground = Tab("ScaleTab", left, 50, "ShowScalar", out tabs.ScalarIcon);
		tabs.SolarIconBackground = Tab("SolarTab", left, -50, "ShowSolarSystem", out tabs.SolarIcon);
		Build.Button("BackButton", left, 80, 350, m, "ReturnMainMenu", "BACK");
		// Pointed at itself like the music button, so FlipCamera reaches the ReverseCameraButton
		// beside it.
		GameObject flip = Build.Button("CameraButton", left, 80, -150, null, "FlipCamera", "CAMERA");
		flip.GetComponent<UIButtonMessage>().target = flip;
		flip.AddComponent<ReverseCameraButton>().highLight = Build.Make("CameraHighlight", flip).AddComponent<UISprite>().gameObject;

		// Each locked window is hidden, with a message and an OK button that closes it.
		main.ScalarObjectsLockedHelper = Locked("ScaleLocked", "Scale mode is locked. See EXTRA for how to unlock it.");
		main.SolarSystemLockedHelper = Locked("SolarLocked", "The solar system is locked. See EXTRA for how to unlock it.");

		// The true-scale button and the window that tells why it can't switch.
		GameObject scale = Build.Make("TrueScale", explore, 420, 250);
		Build.Label("TrueScaleLabel", scale, "TRUE SCALE", 0, 40);
		// The button sends no message. scalarUnlock and planetScalar are read from static fields,
		// so they hold whatever earlier builders set.
		ExploreScaleButton scaleButton = Build.Button("TrueScaleButton", scale, 0, 0, null, null).AddComponent<ExploreScaleButton>();
		scaleButton.scalarUnlock = scalarUnlock;
		scaleButton.pScale = planetScalar;
		// The helper window sits at x 1200 inside the explore UI and is not hidden here.
		scaleButton.helperWindow = Window(Build.Make("ScaleHelper", explore, 1200, 0, -50));
		scaleButton.helperWindowLabel = Build.Label("ScaleHelperLabel", scaleButton.helperWindow, string.Empty);

		GameObject chooser = Hidden(Window(Build.Make("ChooseChart", ui, 0, 0, -60)));
		chooser.AddComponent<ChooseChartScreen>();
		Build.Label("ChooseChartLabel", chooser, "Which map do you have?", 0, 150);
		// Each chart button sets its chart type and hides the chooser when tapped.
		ChartButton("MoonsChartButton", chooser, -150, ChartModeObject.ChartType.WithMoons, "WITH MOONS");
		ChartButton("ClassicChartButton", chooser, 150, ChartModeObject.ChartType.Classic, "CLASSIC");
		// MAP TYPE reopens the chooser, and ChartExtras keeps it as its toggle.
		GameObject chartToggle = Shows(Build.Button("ChartToggle", explore, 420, 150, null, null, "MAP TYPE"), chooser);
		explore.AddComponent<ChartExtras>().toggle = chartToggle;

		GameObject tutorial = Hidden(Window(Build.Make("ExploreTutorial", ui, 0, 0, -70)));
		Build.Label("ExploreTutorialLabel", tutorial, "Tap the glowing orb, then tap a planet.", 0, 200);
		Build.Make("HintPicture", tutorial, 0, 60).AddComponent<UITexture>().gameObject.AddComponent<LanguageTexture>().textureKey = "hint";
		// The checkbox sends HowItWorksCheckbox to main, and its checkSprite is the Checked child.
		UICheckbox dontShow = Build.Button("HowItWorksCheckbox", tutorial, -200, -150, null, null, "DON'T SHOW AGAIN").AddComponent<UICheckbox>();
		dontShow.eventReceiver = m;
		dontShow.functionName = "HowItWorksCheckbox";
		dontShow.checkSprite = Build.Make("Checked", dontShow.gameObject).AddComponent<UISprite>().gameObject;
		Build.Button("NoTipButton", tutorial, 0, -150, m, "DontShowTipAgain", "NO TIPS");
		Closer("ExploreTutorialOk", tutorial, 200, -150, "OK");
		// Both the tutorial and the map chooser are handed to main as the explore tutorial
		// windows.
		main.HowItWorksTutorialExplore = new[] { tutorial, chooser };

		// showDuring is set to Explore; the quiz label below uses QNA.
		Build.Label("ExploreOnly", explore, "Explore", 420, 350).gameObject.AddComponent<QNAExploreModeObject>().showDuring = MainController.MapModeVersions.Explore;

		// The launch sequence's button, and the toggle that shows or hides it.
		GameObject launchPanel = Build.Make("LaunchPanel", explore, 420, 50);
		RocketSequence launch = Build.Make("LaunchControl", launchPanel).AddComponent<RocketSequence>();
		launch.gameObject.AddComponent<AudioSource>().clip = Sound("rocket");
		launch.launchButton = Build.Button("LaunchButton", launchPanel, 0, 0, launch.gameObject, "OnClick", "LAUNCH");
		launch.rocketUnlock = rocketUnlock;
		// The assembly is hidden and starts at the launch start point, (4.5, 0.5, -3). The end
		// point is 11.5 units higher at y 12.
		launch.launchAssembly = Hidden(Build.Make("LaunchAssembly", nodes, 4.5f, 0.5f, -3));
		launch.startPosition = Build.Make("LaunchStart", nodes, 4.5f, 0.5f, -3).transform;
		launch.endPosition = Build.Make("LaunchEnd", nodes, 4.5f, 12, -3).transform;
		GameObject launchToggle = Build.Button("LaunchToggle", explore, 420, -50, null, null);
		// The toggle carries LaunchButtonToggle, given the whole launch panel and an empty label.
		LaunchButtonToggle showHide = launchToggle.AddComponent<LaunchButtonToggle>();
		showHide.launchButton = launchPanel;
		showHide.showHideLabel = Build.Label("LaunchToggleLabel", launchToggle, string.Empty);
	}

	static UISprite Tab(string name, GameObject parent, float y, string function, out UIWidget icon)
	{
		// The tab is a message button labelled from its name. Its icon is a child sprite handed
		// back through icon, and the button's own sprite is returned as the background.
		GameObject tab = Build.Button(name, parent, 80, y, main.gameObject, function, name.Replace("Tab", string.Empty).ToUpper());
		icon = Build.Make(name + "Icon", tab).AddComponent<UISprite>();
		return tab.GetComponent<UISprite>();
	}

	static GameObject Locked(string name, string text)
	{
		GameObject window = Hidden(Window(Build.Make(name, ui, 0, 0, -80)));
		Build.Label(name + "Label", window, text, 0, 40);
		Closer(name + "Ok", window, 0, -60, "OK");
		return window;
	}

	static void ChartButton(string name, GameObject chooser, float x, ChartModeObject.ChartType type, string text)
	{
		// The button sends no message; its ChartModeObject has buttonMode set, and a tap hides the
		// chooser.
		GameObject button = Build.Button(name, chooser, x, 0, null, null, text);
		ChartModeObject choice = button.AddComponent<ChartModeObject>();
		choice.buttonMode = true;
		choice.objectType = type;
		Hides(button, chooser);
	}

	static void QuizUi()
	{
		GameObject quiz = Hidden(Window(Build.Make("QuizUI", ui)));
		main.QNAUI = quiz;
		// The question bar sits at the top, y 330, with the question label at its centre.
		main.QNAQuestionBarObject = Build.Make("QuestionBar", quiz, 0, 330);
		main.QNAQuestionBar = Build.Label("Question", main.QNAQuestionBarObject, string.Empty, 0, 0);
		main.QNAQuestionBar.gameObject.AddComponent<AudioSource>();
		main.QNAQuestionBar.gameObject.AddComponent<LineWidthByScreen>().offset = 200;
		// The audio button is given the AudioSource on the question label as its source.
		Build.Button("QuestionAudio", main.QNAQuestionBarObject, -480, 0, null, null, null, 60, 60).AddComponent<QNAAudioButton>().theSource = main.QNAQuestionBar.GetComponent<AudioSource>();
		main.QNAFeedBackBar = Build.Label("Feedback", quiz, string.Empty, 0, -350);
		main.QNACorrectDialogue = Hidden(Window(Build.Make("CorrectDialog", quiz, 0, 0, -50)));
		Build.Label("CorrectLabel", main.QNACorrectDialogue, "Well done!", 0, 60);
		// NEXT hides both the question bar and the correct dialog.
		Hides(Build.Button("NextQuestion", main.QNACorrectDialogue, 0, -60, null, null, "NEXT"), main.QNAQuestionBarObject, main.QNACorrectDialogue);
		main.QNATryAgainDialogue = Hidden(Window(Build.Make("TryAgainDialog", quiz, 0, 0, -50)));
		// Unlike the correct dialog, this dialog gets no button.
		Build.Label("TryAgainLabel", main.QNATryAgainDialogue, "Not quite!");
		main.QNACorrectAudio = Sound("correct");
		main.QNATryAgainAudio = Sound("tryagain");
		main.TransitionSound = Sound("transition");
		// BACK sends ReturnMainMenu to main, the same message the explore mode's back button
		// sends.
		Build.Button("QuizBack", quiz, -440, -330, main.gameObject, "ReturnMainMenu", "BACK");
		Build.Label("QuizOnly", quiz, "Quiz", 420, 350).gameObject.AddComponent<QNAExploreModeObject>().showDuring = MainController.MapModeVersions.QNA;
		GameObject tutorial = Hidden(Window(Build.Make("QuizTutorial", ui, 0, 0, -70)));
		Build.Label("QuizTutorialLabel", tutorial, "Read the question, then tap the answer on the map.", 0, 100);
		Closer("QuizTutorialOk", tutorial, 0, -100, "OK");
		main.HowItWorksTutorialQNA = new[] { tutorial };
	}
}
