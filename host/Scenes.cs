using System.Collections.Generic;
using UnityEngine;
using Vuforia;

/// <summary>
/// The scenes, built in code as the scene files would hold them: "Preloader", and "Main" with
/// every object the scripts read, wired as the editor would wire them. The builder of each part
/// is in its own file.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// The screens and windows, as the host's screen command names them.
	/// </summary>
	public static readonly List<GameObject> windows = new List<GameObject>();

	static MainController main;
	static GameObject ui, mainMenu;

	public static void Register()
	{
		Engine.RegisterScene("Preloader", Preloader);
		Engine.RegisterScene("Main", MainScene);
	}

	static GameObject Window(GameObject go)
	{
		windows.Add(go);
		return go;
	}

	static AudioClip Sound(string name) { return Resources.Load<AudioClip>("Sounds/" + name); }

	/// <summary>
	/// The UI root under an orthographic camera of size 1, far from the world so that the UI
	/// camera's rays meet only the UI.
	/// </summary>
	static GameObject UiRoot()
	{
		GameObject root = Build.Make("UI Root", null, 10000, 0, 0);
		root.AddComponent<UIRoot>().activeHeight = 800;
		Camera camera = Build.Make("UICamera", root, 0, 0, -1000).AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 1;
		camera.gameObject.AddComponent<UICamera>();
		return root;
	}

	static void Preloader()
	{
		windows.Clear();
		GameObject root = UiRoot();
		GameObject loading = Window(Build.Make("Loading", root));
		Build.Label("LoadingLabel", loading, "Loading...", 0, 60);
		PreloaderScene preloader = Build.Make("Preloader", null).AddComponent<PreloaderScene>();
		preloader.mainSceneName = "Main";
		preloader.loadingBar = Build.Make("LoadingBar", loading, 0, -40).AddComponent<UISlider>();
		preloader.gameObject.AddComponent<RestoreDatasets>();
		root.SetLayerRecursively(5);
	}

	static void MainScene()
	{
		windows.Clear();
		LayerMask.names[8] = "Map";
		LayerMask.names[10] = "Viewer";
		LayerMask.names[11] = "MoonLayer";
		// The gestures run before the UI camera, so a tap that opens a window (the true-scale
		// helper) is not also the tap that closes it.
		Build.Make("FingerGestures", null).AddComponent<FingerGestures>();
		ui = UiRoot();
		main = Build.Make("MainController", null).AddComponent<MainController>();
		main.gameObject.AddComponent<AudioSource>();
		ExtrasUi();
		World();
		MenuUi();
		ExploreUi();
		QuizUi();
		ViewerUi();
		StoreUi();
		CaveUi();
		HeadUi();
		AlignmentUi();
		ui.SetLayerRecursively(5);
		Build.FillPlaceholders();
	}
}
