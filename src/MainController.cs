/*
 * Runs an augmented-reality scene built on Vuforia. It tracks which image targets the camera can
 * see, moves the Nodes hierarchy to follow the best of them, and switches between an explore mode,
 * a quiz mode and the main menu. Tracker callbacks fill the static knownTrackers and
 * queuedTrackers lists through TrackerFound and TrackerLost. Update moves queued trackers into the
 * known list once no viewer or menu is open, and LateUpdate positions Nodes from that list. Taps
 * are raycast in Update and passed through SelectNode to SetNode, which either grades a quiz
 * answer or opens the viewer with a model, text and audio for the chosen body. Coroutines animate
 * object groups in and out and coordinate through the shared isTweening, isRestoring and
 * wrongAnswerContainers state. Awake must run before any tracker callback, because it creates the
 * lists and sets the static instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

using System.IO;
using Vuforia;

/// <summary>
/// Static members read fields through the static instance, which the most recent Awake sets. Only
/// one live controller is therefore expected.
/// </summary>
public class MainController : MonoBehaviour
{
	// -----------------------------------------
    // Public Member Variables
    // -----------------------------------------

    // -----------------------------------------
    //Setup
	public MapModeVersions MapMode = MapModeVersions.Explore;
	public enum MapModeVersions
	{
		Explore,
		QNA,
		SSCalender
	}

	/// <summary>
	/// Trackers that are visible and accepted. While this list is non-empty and the mode is not
	/// QNA, LateUpdate makes Nodes follow a tracker. The list is static, so it outlives scene
	/// objects; Awake clears it.
	/// </summary>
	public static List<GameObject> knownTrackers;
	/// <summary>
	/// Trackers found while a viewer or menu blocked tracking. Update moves them into knownTrackers
	/// once shouldTrack becomes true. ReturnMainMenu also parks every known tracker here.
	/// </summary>
	public static List<GameObject> queuedTrackers;

	public static MainController instance;

	public static bool IsTracking() { return knownTrackers != null && knownTrackers.Count > 0; }
	/// <summary>
	/// False while any of the viewer, the picture viewer, the cave UI, the main menu or the help
	/// menu is active. It reads fields through instance, so it needs Awake to have run.
	/// </summary>
	static bool shouldTrack { get {
			return !(
				instance.TheViewer.activeSelf ||
				instance.TheViewerPicture.activeSelf ||
				instance.caveMode.CaveModeUI.activeSelf ||
				instance.MainMenuUI.activeSelf ||
				instance.helpMenuUI.activeSelf);
		} }

	/// <summary>
	/// While true, TrackerFound accepts nothing, LateUpdate holds Nodes at the rest pose, the
	/// PlayerPrefs counters are not incremented, and wrong answers do not spin away. TrackerLost
	/// clears it when knownTrackers empties.
	/// </summary>
	public static bool isTrackingDemo;
	public VuforiaBehaviour ARCamera;

	public GameObject Nodes;
	/// <summary>
	/// Captured in Start. This is both the rest pose of Nodes and the reference that
	/// UpdateNodesPosition offsets from each tracker's start position.
	/// </summary>
	Vector3 nodesStartPosition;
	Quaternion nodesStartRotation;

	public GameObject MainMenuUI;
	public GameObject helpMenuUI;

	public NodeData activeNodeData;
	AudioClip audioClipFF;
	AudioClip audioClipStat;
	AudioClip audioClipOverview;
	public AudioSource BackgroundAudio;
	public CaveMode caveMode;

	public GameObject TheViewer;
	public GameObject TheViewerPicture;
	public GameObject ViewerBackground;
	public UILabel ViewedObjectName;
	public UILabel ViewedObjectFunFact;
	public Transform ViewedObjectModelPivot;
	public UISprite[] ViewedObjectIcons;
	public GameObject ViewerFullScreenButton;
	public GameObject ViewerFunFactAudio;
	public GameObject ViewerRightWingBackground;
	public UISprite ViewerBTNBG_ff;
	public UISprite ViewerBTNBG_st;
	public UIScrollView ViewerTextPanel;
	public UILabel BottomHintUI;
	public GameObject ViewerPrevNodeButton;
	public GameObject ViewerNextNodeButton;
	public GameObject startTapMe;
	/// <summary>
	/// The PositionByScreen.positionByX value read in Start, which ToggleFullScreenOff restores.
	/// </summary>
	float originalViewerObjectPosition;
	/// <summary>
	/// Keeps its last value when the camera ray misses everything.
	/// </summary>
	Vector3 mPointerPosition;

	public GameObject ExploreModeUI;
	public GameObject ScalarObjects;
	public Unlockable ScalarUnlockable;
	public Unlockable SolarSystemUnlockable;
	public GameObject ScalarObjectsLockedHelper;
	public GameObject[] ChartPlane;
	public GameObject PlanetObjects;
	public GameObject ProbeObjects;
	public GameObject CelestialObjects;
	public GameObject SolarSystemObjects;
	public GameObject SolarSystemLockedHelper;
	public GameObject AstronautCode;
	public GameObject AstronautCode2;
	public GameObject fullscreenMoonPanel;
	public GameObject[] exploreModeTapMe;
	public GameObject SelectOrbObject;

	public GameObject QNAQuestionBarObject;
	/// <summary>
	/// Set by a correct answer and cleared by NewQuestion. While it is set, Update keeps the
	/// correct dialogue active.
	/// </summary>
	public bool QNAWaitingConfirm;
	public GameObject QNAUI;
	public GameObject wrongAnswers;
	public UILabel QNAQuestionBar;
	/// <summary>
	/// Compared with a node's assetName after both are upper-cased and their spaces removed.
	/// </summary>
	public string QNAAnswer;
	public UILabel QNAFeedBackBar;
	public int QNACorrect;
	public GameObject QNATryAgainDialogue;
	public GameObject QNACorrectDialogue;
	public AudioClip QNACorrectAudio;
	public AudioClip QNATryAgainAudio;
	public AudioClip TransitionSound;

	GameObject lastTracker;
	public GameObject placematTracker;
	public GameObject[] HowItWorksTutorialQNA;
	public GameObject[] HowItWorksTutorialExplore;
	public List<GameObject> AlignImageChart;
	public List<GameObject> AlignImageBoxArt;
	/// <summary>
	/// Written by HowItWorksCheckbox and loaded in Awake; this class reads it nowhere else.
	/// </summary>
	bool hideHowItWorksTutorial;
	/// <summary>
	/// Set while Nodes sits at its rest pose, so that the first tracked frame with several trackers
	/// snaps to the target instead of blending from the rest pose.
	/// </summary>
	bool noTrack;
	/// <summary>
	/// Marks that LateUpdate itself hid ExploreModeUI, so LateUpdate re-shows only what it hid. The
	/// mode switches reset it.
	/// </summary>
	bool isHiding;
	/// <summary>
	/// A reusable helper transform, created on first use, that turns a tracker-local offset into a
	/// world pose.
	/// </summary>
	Transform dummyPositioner;
	/// <summary>
	/// True while TweenShowAllNodes runs; TestAnswer ignores taps during that time.
	/// </summary>
	bool isRestoring;
	[HideInInspector]
	public bool isFullscreen;
	[HideInInspector]
	public bool isNodeVideo;
	Node currentNode;
	bool isPinching;
	bool isTweening;
	/// <summary>
	/// Whether the four chart planes sit at their spread-out positions. TweenShowSpace and
	/// TweenHideSpace return at once when the planes are already in the target state.
	/// </summary>
	bool isSpaceOpen;

	/// <summary>
	/// Maps each grandchild of PlanetObjects and ProbeObjects to its parent, as recorded in Start.
	/// Wrong quiz answers are put back with it. A lookup of any other transform throws, which is
	/// why TestAnswer checks ContainsKey first.
	/// </summary>
	public Dictionary<Transform, Transform> originalParents = new Dictionary<Transform, Transform>();
	/// <summary>
	/// Temporary containers, one per wrong answer that is still spinning away. While the list is
	/// non-empty, new answers are refused and the show tweens wait.
	/// </summary>
	public List<GameObject> wrongAnswerContainers = new List<GameObject>();
	float trackerAdjustCooldown = 3;
	bool showTip = true;
	/// <summary>
	/// 1 for a planet question and 2 for a probe question; it stays -1 until a question sets it. It
	/// decides which of PlanetObjects and ProbeObjects is shown in quiz mode.
	/// </summary>
	int qTypeIndex = -1;
	/// <summary>
	/// -1 means the idle timer is off. Otherwise it holds the seconds since the last explore-mode
	/// node tap; above 15 the tap-me hints come back.
	/// </summary>
	float lastTappedTimer = -1;

	/// <summary>
	/// Inactive trackers are ignored, and so is everything during demo tracking. While a viewer or
	/// menu blocks tracking, the tracker is queued instead. Neither list ever receives a duplicate.
	/// </summary>
	public static void TrackerFound(GameObject foundTracker)
	{
		if (!foundTracker.activeSelf) return;

		if (isTrackingDemo) return;
		if (!shouldTrack) { if (!queuedTrackers.Contains(foundTracker)) queuedTrackers.Add(foundTracker); return; }
		if (!knownTrackers.Contains(foundTracker)) knownTrackers.Add(foundTracker);
		
		instance.BottomHintUI.text = LanguageAssets.GetText("taplearnmore");
	}
	/// <summary>
	/// Removes the tracker from whichever list holds it, checking knownTrackers first. When the
	/// known list becomes empty, demo tracking ends.
	/// </summary>
	public static void TrackerLost(GameObject lostTracker)
	{
		if (knownTrackers.Contains(lostTracker))
			knownTrackers.Remove(lostTracker);
		else if (queuedTrackers.Contains(lostTracker))
			queuedTrackers.Remove(lostTracker);
		
		if (knownTrackers.Count == 0) { isTrackingDemo = false; }
	}

    // Point where the camera's forward ray last hit the scene
    public static Vector3 pointerPosition
    {
        // Returns zero whenever no tracker is known, even if the last camera ray hit something.
        get
        {
			if (knownTrackers.Count == 0) return Vector3.zero;
			return instance.mPointerPosition;
        }
    }

    // This is how node highlighting scripts notify this controller script
    // that a particular node was selected (because it was hit by a raycast).
    public static void SelectNode(Node node)
    {
		instance.SetNode(node);
    }

	void SetAlignImagesCharts()
	{
		foreach (GameObject o in AlignImageChart) { o.SetActive(true); }
		foreach (GameObject o in AlignImageBoxArt) { o.SetActive(false); }
	}

	void SetAlignImagesBoxArts()
	{
		foreach (GameObject o in AlignImageChart) { o.SetActive(false); }
		foreach (GameObject o in AlignImageBoxArt) { o.SetActive(true); }
	}

	/// <summary>
	/// Stores the choice as 1 or 0 and saves at once, so it persists even if the app is killed.
	/// </summary>
	void HowItWorksCheckbox(bool isChecked)
	{
		hideHowItWorksTutorial = isChecked;
		PlayerPrefs.SetInt("hideHowItWorksTutorial", (isChecked)?1:0);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The lists are created once per process, because they are static. They are cleared on every
	/// Awake so entries from an earlier instance are dropped. instance must be set before any
	/// static tracker call.
	/// </summary>
	void Awake()
	{
		if (knownTrackers == null) {
			knownTrackers = new List<GameObject>();
			queuedTrackers = new List<GameObject>();
		}
		knownTrackers.Clear();
		queuedTrackers.Clear();

		instance = this;

		// GetInt returns 0 for a missing key, so the tutorial shows until the box is checked.
		hideHowItWorksTutorial = PlayerPrefs.GetInt("hideHowItWorksTutorial") == 1;
	}

	void Start()
	{
		// Continuous autofocus is the default. Update switches to trigger autofocus when the
		// screen is tapped with no tracker in either list.
		Vuforia.CameraDevice.Instance.SetFocusMode(Vuforia.CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);

		QNACorrect = PlayerPrefs.GetInt("QNACorrect", 0);
		// A missing key reads as 0, so the tip shows until DontShowTipAgain stores 1.
		if (PlayerPrefs.GetInt("showTip") == 0)
		{
			showTip = true;
		}
		else
		{
			showTip = false;
		}

		nodesStartPosition = Nodes.transform.position;
		nodesStartRotation = Nodes.transform.rotation;
        // Subscribed here and removed in OnDestroy.
        FingerGestures.OnFingerDown += new FingerGestures.FingerDownEventHandler(SendClick);
		originalViewerObjectPosition = ViewedObjectModelPivot.GetComponent<PositionByScreen>().positionByX;

		// wrongAnswers starts at zero scale. InstantResetAllNodes and TweenShowAllNodes set it
		// back to one.
		wrongAnswers.transform.localScale = Vector3.zero;

		// Records the parent of every grandchild of the planet and probe groups.
		// InstantResetAllNodes, TweenShowAllNodes and TweenHideBadNode use these entries to return
		// quiz nodes to where they belong.
		foreach (Transform o in PlanetObjects.transform)
		{
			foreach (Transform oc in o)
			{
				originalParents.Add(oc, o);
			}
		}
		foreach (Transform o in ProbeObjects.transform)
		{
			foreach (Transform oc in o)
			{
				originalParents.Add(oc, o);
			}
		}

		// The pinch flag makes SpinViewerPreview ignore drags while two fingers pinch.
		FingerGestures.OnPinchBegin += (Vector2 a, Vector2 b) => { isPinching = true; };
		FingerGestures.OnPinchEnd += (Vector2 a, Vector2 b) => { isPinching = false; };
	}

	// The gesture events are static, so they would outlive this object.
	void OnDestroy()
	{
		// Removing a handler that was never added has no effect on a C# event, so this works
		// whether or not a viewer was open.
		FingerGestures.OnFingerDown -= SendClick;
		FingerGestures.OnFingerDragMove -= SpinViewerPreview;
		FingerGestures.OnPinchMove -= PinchViewerPreview;
		FingerGestures.OnTap -= TapViewerPreview;
	}

	/// <summary>
	/// Uses the current mouse position rather than fingerPos. If the UI camera's ray hits any
	/// collider, the UI takes the touch. Otherwise the first world collider under the main camera
	/// ray is sent OnClick, and no receiver is required.
	/// </summary>
	void SendClick(int index, Vector2 fingerPos)
	{
		if (UICamera.mainCamera != null && Physics.Raycast(UICamera.mainCamera.ScreenPointToRay(Input.mousePosition), Mathf.Infinity))
			return;
		RaycastHit hit;
        if (Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
        {
            hit.collider.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
	}

	/// <summary>
	/// Builds a slash-separated path for logging by recursing to the root. For example, Leaf under
	/// Child under Root gives "Root/Child/Leaf".
	/// </summary>
	string GetHierarchy(Transform t)
	{
		if (t.parent == null) return t.name;
		return GetHierarchy(t.parent) + "/" + t.name;
	}

	void Update()
	{
		UpdatePointer();
		Ray debugRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		Debug.DrawRay(debugRay.origin, debugRay.direction * 100);

		RaycastHit hit;
		if (shouldTrack) {
			// Each TrackerFound call here goes straight into knownTrackers because shouldTrack
			// holds, so queuedTrackers is not changed during the foreach. The list is cleared only
			// after the loop, because removing entries inside it would break the enumeration.
			if (queuedTrackers.Count > 0) { foreach (GameObject o in queuedTrackers) { TrackerFound(o); } queuedTrackers.Clear(); }
		}

		// Detect a user touch on a node and, if one exists, select it.
		if (!TheViewer.activeSelf && !MainMenuUI.activeSelf && !helpMenuUI.activeSelf && Input.GetMouseButtonDown(0))
        {
			// Tapping with nothing tracked switches the camera to trigger autofocus.
			if (knownTrackers.Count == 0 && queuedTrackers.Count == 0) { Vuforia.CameraDevice.Instance.SetFocusMode(Vuforia.CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO); }
			// The UI is tested first. The world ray through the same screen point is cast only
			// when no UI collider was hit.
			if (!Physics.Raycast(UICamera.mainCamera.ScreenPointToRay(Input.mousePosition), out hit))
			{
				if (Physics.Raycast(debugRay, out hit))
				{
					GameObject hitObj = hit.collider.gameObject;
					Debug.Log("Hit: " + GetHierarchy(hit.collider.transform));
					// Hitting the start hint hides it and begins the animated switch to the planet
					// set.
					if (hitObj == startTapMe) { startTapMe.SetActive(false); ShowPlanets(); }
					Node node = hitObj.GetComponent<Node>();
					// Cave nodes are ignored here; only ordinary nodes go to SelectNode.
					if (node && !node.isCaveNode)
					{
						SelectNode(node);
					}
				}
			}
			else
			{
				Debug.Log("Hit: " + GetHierarchy(hit.collider.transform));
			}
        }

		if (MapMode == MapModeVersions.QNA)
		{
			if (QNACorrectDialogue.activeSelf)
			{
				//just show it
			}
			else if (QNAWaitingConfirm)
			{
				QNACorrectDialogue.SetActive(true);
			}
			// An inactive question bar signals that a question is needed. EnterQNAMode hides the
			// bar when no tracker is known, so the first question is created here on the next
			// frame.
			if (!QNAQuestionBarObject.activeSelf)
			{
				QNAQuestionBarObject.SetActive(true);
				NewQuestion();
			}
		}

		// The idle timer advances only in explore mode, with the timer on, a tracker known and no
		// viewer open. After more than 15 seconds it shows every tap-me hint and turns itself off
		// (-1) until SetNode restarts it at 0.
		if (MapMode == MapModeVersions.Explore && lastTappedTimer != -1 && knownTrackers.Count > 0 && !TheViewer.activeSelf && !TheViewerPicture.activeSelf)
		{
			lastTappedTimer += Time.deltaTime;
			if (lastTappedTimer > 15)
			{
				foreach (GameObject o in exploreModeTapMe)
				{
					o.SetActive(true);
				}
				lastTappedTimer = -1;
			}
		}

		// Background music is stopped while a video node plays, and restarted whenever the source
		// is enabled but silent and no video node plays.
		if (BackgroundAudio.isPlaying) { if (isNodeVideo) { BackgroundAudio.Stop(); } }
		else if (BackgroundAudio.isActiveAndEnabled && !isNodeVideo) { BackgroundAudio.Play(); }
	}

	/// <summary>
	/// Runs after every Update, so the pose of Nodes uses this frame's tracker lists.
	/// </summary>
	void LateUpdate()
	{

		if (MapMode == MapModeVersions.QNA)
		{
			// Quiz mode pins Nodes at a fixed world pose, unparented, whatever is being tracked.
			Nodes.transform.parent = null;
			Nodes.transform.position = new Vector3(0, 5.5f, 200);
			Nodes.transform.rotation = Quaternion.identity;
		}
		else if (knownTrackers.Count == 0 || isTrackingDemo)
		{
			// Nodes is moved only if it has left the rest pose. noTrack tells UpdateNodesPosition
			// to snap on the next tracked frame.
			if (Nodes.transform.position != nodesStartPosition)
			{
				Nodes.transform.parent = null;
				Nodes.transform.position = nodesStartPosition;
				Nodes.transform.rotation = nodesStartRotation;
			}
			noTrack = true;
		}
		else
		{
			UpdateNodesPosition();
		}

		// ExploreModeUI is hidden while the viewer, the picture viewer or the full-screen moon
		// panel is open, and restored when all three close.
		bool hidingUI = TheViewer.activeSelf || TheViewerPicture.activeSelf || fullscreenMoonPanel.activeSelf;
		if (!isHiding && ExploreModeUI.activeSelf && hidingUI)
		{
			isHiding = true;
			ExploreModeUI.SetActive(false);
		}
		if (isHiding && !hidingUI)
		{
			isHiding = false;
			ExploreModeUI.SetActive(true);
		}
	}

	// Update the point where the camera's forward ray hits the scene.
    void UpdatePointer()
    {
        // The mask ~0x09 clears bits 0 and 3, so objects on layers 0 and 3 are not hit.
        RaycastHit hit;
        if (Physics.Raycast(
            new Ray(ARCamera.transform.position, ARCamera.transform.forward),
            out hit, Mathf.Infinity, ~0x09))
        {
            mPointerPosition = hit.point;
        }
    }

	/// <summary>
	/// Gives Nodes the pose it had at start relative to the chosen tracker's start position. The
	/// world offset is divided by the tracker's x scale and applied in the tracker's local space.
	/// For example, Nodes starting at (0,0,0) with the tracker starting at (2,0,0) at scale 2 gives
	/// the local offset (-1,0,0). The helper is unparented afterwards so later tracker motion does
	/// not move it. The rotation is taken from the tracker.
	/// </summary>
	void UpdateNodesPosition()
	{
		GameObject trackerObj = GetBestTracker();
		// GetBestTracker is non-null here because LateUpdate calls this only when knownTrackers is
		// non-empty.
		Vector3 trackerStartPos = trackerObj.GetComponent<MapPieceTrackableEventHandler>().startPosition;

		if (dummyPositioner == null) dummyPositioner = new GameObject().transform;
		dummyPositioner.parent = trackerObj.transform;
		dummyPositioner.localRotation = Quaternion.identity;
		dummyPositioner.localPosition = (nodesStartPosition - trackerStartPos) / trackerObj.transform.localScale.x;
		dummyPositioner.transform.parent = null;

		Vector3 oldPos = Nodes.transform.position;
		Quaternion old = Nodes.transform.rotation;
		Nodes.transform.position = dummyPositioner.position;
		Nodes.transform.rotation = dummyPositioner.rotation;
		// One tracker snaps. With several trackers, the first frame after the rest pose also snaps
		// and clears noTrack. Later frames move part of the way, with t = deltaTime*40 for
		// position and deltaTime*15 for rotation; at 60 fps that is about 0.67 and 0.25 of the
		// way.
		if (knownTrackers.Count == 1)
		{
			return;
		}
		else if (noTrack)
		{
			noTrack = false;
		}
		else
		{
			Debug.DrawLine(Nodes.transform.position, oldPos, Color.cyan, 4);
			Nodes.transform.position = Vector3.Slerp(oldPos, Nodes.transform.position, Time.deltaTime * 40);
			Nodes.transform.rotation= Quaternion.Slerp(old, Nodes.transform.rotation, Time.deltaTime * 15);
		}
	}

	/// <summary>
	/// Returns null for no trackers and the single tracker when there is one. A tracker named
	/// Map_Full wins outright. Otherwise each tracker is scored by the angle between its up vector
	/// and Nodes' up vector.
	/// </summary>
	GameObject GetBestTracker()
	{
		if (knownTrackers.Count == 0) return null;
		if (knownTrackers.Count == 1) return knownTrackers[0];

		Dictionary<float, GameObject> dict = new Dictionary<float, GameObject>();
		List<float> values = new List<float>();
		foreach (GameObject o in knownTrackers)
		{
			if (o.name == "Map_Full") return o;
			float val = Vector3.Angle(Nodes.transform.up, o.transform.up);
			// The dictionary is keyed by angle, so when two trackers have equal angles the one
			// written last is kept.
			dict[val] = o;
			values.Add(val);//this will probably never collide unless they have the same exact rotation
		}
		// The cooldown only runs down on calls that reach this point. Every 3 seconds the sorted
		// angles are trimmed from both ends, one pair at a time, until at most three remain, and
		// values[1] is chosen. For example, 2, 5, 9 and 30 become 5 and 9, so the tracker at 9 is
		// chosen. With 5, 9 and 12 the median, 9, is chosen.
		trackerAdjustCooldown -= Time.deltaTime;
		if (trackerAdjustCooldown <= 0)
		{
			trackerAdjustCooldown = 3;
			values.Sort();
			while (values.Count > 3)//number of trackers to average
			{
				values.RemoveAt(0);
				values.RemoveAt(values.Count - 1);
			}
			lastTracker = dict[values[1]];//the tracker closest to the average of the filtered lot
			return lastTracker;
		}
		else if (lastTracker == null || !knownTrackers.Contains(lastTracker)) { lastTracker = null; return lastTracker = knownTrackers[0] ; }
		return lastTracker;
	}


	/// <summary>
	/// Hides all explore content and returns any wrong answers before the mode changes.
	/// InstantResetAllNodes shows the planet or probe group that matches qTypeIndex from the last
	/// question.
	/// </summary>
	void EnterQNAMode()
	{
		isHiding = false;

		startTapMe.SetActive(false);

		ExploreModeUI.SetActive(false);
		PlanetObjects.SetActive(false);
		ProbeObjects.SetActive(false);
		SolarSystemObjects.SetActive(false);
		QNAUI.SetActive(true);
		MainMenuUI.SetActive(false);
		CelestialObjects.SetActive(false);

		InstantResetAllNodes();
		MapMode = MapModeVersions.QNA;
		QNAExploreModeObject.CheckAll();
		QNAFeedBackBar.text = string.Empty;
		// With no tracker, the bar is hidden so that Update creates the first question; otherwise
		// one is created now.
		if (knownTrackers.Count == 0) QNAQuestionBarObject.SetActive(false);
		else NewQuestion();

		foreach (GameObject o in HowItWorksTutorialQNA)
		{
			o.SetActive(true);
		}

		QNAQuestionBar.GetComponent<AudioSource>().Stop();

		foreach (GameObject o in exploreModeTapMe) if (o.activeSelf) o.SetActive(false);
	}
	/// <summary>
	/// Shows the start hint and explore UI, with every object group hidden until the user picks
	/// one.
	/// </summary>
	void EnterExploreMode()
	{
		isHiding = false;
		ExploreModeUI.SetActive(true);
		startTapMe.SetActive(true);

		PlanetObjects.SetActive(false);
		SolarSystemObjects.SetActive(false);
		ProbeObjects.SetActive(false);
		ScalarObjects.SetActive(false);
		QNAUI.SetActive(false);
		MainMenuUI.SetActive(false);
		CelestialObjects.SetActive(false);
		MapMode = MapModeVersions.Explore;
		QNAExploreModeObject.CheckAll();

		foreach (GameObject o in HowItWorksTutorialExplore)
		{
			o.SetActive(true);
		}
	}

	/// <summary>
	/// Known trackers move to the queue, so Update re-adds them once the main menu closes. Until
	/// then LateUpdate keeps Nodes at rest, because knownTrackers is empty. The chart type is reset
	/// before the groups are hidden.
	/// </summary>
	public void ReturnMainMenu()
	{
		InstantResetAllNodes();
		isHiding = false;
		ExploreModeUI.SetActive(false);
		ChartModeObject.currentChartType = ChartModeObject.ChartType.WithMoons;
		ChartModeObject.CheckObjects();
		PlanetObjects.SetActive(false);
		SolarSystemObjects.SetActive(false);
		ScalarObjects.SetActive(false);
		ProbeObjects.SetActive(false);
		CelestialObjects.SetActive(false);
		QNAUI.SetActive(false);
		MainMenuUI.SetActive(true);
		MapMode = MapModeVersions.Explore;
		QNAExploreModeObject.CheckAll();

		queuedTrackers.AddRange(knownTrackers);
		knownTrackers.Clear();

		foreach (GameObject o in HowItWorksTutorialExplore)
		{
			o.SetActive(false);
		}
		foreach (GameObject o in HowItWorksTutorialQNA)
		{
			o.SetActive(false);
		}
	}

	/// <summary>
	/// The animated counterpart of InstantResetAllNodes.
	/// </summary>
	void ResetAllNodes()
	{
		StartCoroutine(TweenShowAllNodes());
		
	}

	/// <summary>
	/// The containers are walked in reverse because each one is destroyed. Each container's only
	/// child is the wrong-answer node, which goes back to its recorded parent. Destroy takes effect
	/// at the end of the frame, so the list is cleared explicitly.
	/// </summary>
	void InstantResetAllNodes()
	{

		for (int i = wrongAnswerContainers.Count - 1; i >= 0; i--)
		{
			GameObject o = wrongAnswerContainers[i];
			o.transform.localScale = Vector3.one;
			o.transform.localRotation = Quaternion.identity;

			o.transform.GetChild(0).parent = originalParents[o.transform.GetChild(0)];
			Destroy(o);
		}
		wrongAnswerContainers.Clear();

		wrongAnswers.transform.localScale = Vector3.one;
		wrongAnswers.transform.localRotation = Quaternion.identity;
		// Walks backwards because reparenting a child removes it from wrongAnswers and shifts the
		// indices of the children after it.
		for (int i = wrongAnswers.transform.GetChildCount() - 1; i >= 0; i--)
		{	
			wrongAnswers.transform.GetChild(i).parent = originalParents[wrongAnswers.transform.GetChild(i)];
		}
		// Shows the group that matches the current question type and hides the other; before any
		// question (-1) both are hidden.
		PlanetObjects.SetActive(qTypeIndex == 1);
		ProbeObjects.SetActive(qTypeIndex == 2);
	}

	/// <summary>
	/// Waits until no wrong answer is still spinning away. It then grows wrongAnswers from near
	/// zero to full size with one full turn over one real-time second, which does not depend on
	/// Time.timeScale, and finally returns every child to its recorded parent.
	/// </summary>
	IEnumerator TweenShowAllNodes()
	{
		isRestoring = true;
		yield return StartCoroutine(WaitForTweenBadToFinish());
		float tweenTime = 1;
		float startTime = Time.realtimeSinceStartup;
		float timeElapsed = 0;

		wrongAnswers.transform.localRotation = Quaternion.identity;
		wrongAnswers.transform.localScale = Vector3.one *0.0001f;
		wrongAnswers.SetActive(true);
		while (timeElapsed < tweenTime)
		{
			timeElapsed = Time.realtimeSinceStartup - startTime;
			wrongAnswers.transform.localRotation = Quaternion.Euler(Vector3.up * 360 * Mathf.Clamp01(timeElapsed / tweenTime));
			wrongAnswers.transform.localScale = Vector3.one * (Mathf.Clamp01(timeElapsed / tweenTime));
			yield return null;
		}
		wrongAnswers.transform.localRotation = Quaternion.identity;
		wrongAnswers.transform.localScale = Vector3.one;
		for (int i = wrongAnswers.transform.GetChildCount() - 1; i >= 0; i--)
		{
			Transform o = wrongAnswers.transform.GetChild(i);
			o.parent = originalParents[o];
		}
		wrongAnswers.SetActive(false);
		isRestoring = false;
	}

	void AddBadNode(GameObject badNode)
	{
		StartCoroutine(TweenHideBadNode(badNode));
	}

	/// <summary>
	/// Wraps the node in a container at zero local offset under the node's original parent, so it
	/// spins in place. The scale is tweenTime minus the clamped fraction, which runs from 1 to 0
	/// because tweenTime is 1; at 0.25 s the scale is 0.75 after a 90° turn. A new tap ends the
	/// spin early. The node is then parked under wrongAnswers and the container is destroyed.
	/// </summary>
	IEnumerator TweenHideBadNode(GameObject badNode)
	{
		GameObject container = new GameObject();
		container.name = badNode.name + "_BNContainer";
		wrongAnswerContainers.Add(container);
		container.transform.parent = originalParents[badNode.transform];
		container.transform.localPosition = Vector3.zero;
		container.transform.localRotation = Quaternion.identity;
		badNode.transform.parent = container.transform;
		float tweenTime = 1;

		float startTime = Time.realtimeSinceStartup;
		float timeElapsed = 0;
		while (timeElapsed < tweenTime)
		{
			timeElapsed = Time.realtimeSinceStartup - startTime;
			container.transform.localRotation = Quaternion.Euler(Vector3.up * 360 * Mathf.Clamp01(timeElapsed / tweenTime));
			container.transform.localScale = Vector3.one * (tweenTime - Mathf.Clamp01(timeElapsed / tweenTime));

			yield return null;
			if (Input.GetMouseButtonDown(0)) break;
		}

		container.SetActive(false);
		container.transform.localScale = Vector3.one;
		container.transform.localRotation = Quaternion.identity;
		badNode.transform.parent = wrongAnswers.transform;
		wrongAnswerContainers.Remove(container);
		Destroy(container);
	}

	IEnumerator WaitForTweenBadToFinish()
	{
		while (wrongAnswerContainers.Count > 0)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Only nodes recorded in originalParents can be graded. Taps are dropped while nodes are being
	/// restored, while either dialogue shows, or while a wrong answer is still spinning away.
	/// </summary>
	void TestAnswer(Node node)
	{
		if (!originalParents.ContainsKey(node.gameObject.transform)) return;
		if (this.isRestoring || QNACorrectDialogue.active || QNATryAgainDialogue.active || wrongAnswerContainers.Count != 0) return;

		NodeData nData = node.mNodeData;


		if (!isTrackingDemo) { PlayerPrefs.SetInt("TotalGuesses", PlayerPrefs.GetInt("TotalGuesses") + 1); }
		PlayerPrefs.Save();
		Debug.Log("DOES " + nData.assetName + " == " + QNAAnswer);


		// Matching ignores case and spaces; for example, "ab c" equals "ABC".
		if (nData.assetName.ToUpper().Replace(" ", string.Empty) == QNAAnswer.ToUpper().Replace(" ", string.Empty))
		{
			QNACorrect++;
			if (!isTrackingDemo) PlayerPrefs.SetInt("QNACorrect", QNACorrect);
			PlayerPrefs.Save();
			QNAWaitingConfirm = true;
			
			StartCoroutine(ShowCorrect());
			// [88ff88] and [-] are NGUI colour tags that tint "correct" green. The name shown uses
			// the probe data when the probe group is active.
			QNAFeedBackBar.text = "[88ff88]" + LanguageAssets.GetText("correct") + "[-] : " + nData.GetName(ProbeObjects.activeSelf) +"!";
		}
		else
		{
			if (!isTrackingDemo) AddBadNode(node.gameObject);
			QNAFeedBackBar.text = "[ff8888]" + LanguageAssets.GetText("tryagain") + "[-] : " + nData.GetName(ProbeObjects.activeSelf) + "...";
			StartCoroutine(ShowTryAgain());
		}
	}

	/// <summary>
	/// The question string is split on '|'. Part 0 is the answer, part 2 is the displayed text, and
	/// part 1 appears in the audio warning. A probe answer is replaced by the planet name at the
	/// same index so that it matches node asset names; for example, ProbeNames[3] becomes
	/// PlanetNames[3], and the type becomes 2. An answer found in neither list leaves qTypeIndex
	/// unchanged.
	/// </summary>
	void NewQuestion()
	{
		QNAWaitingConfirm = false;
		string question = QuestionList.GetQuestion(0);
		string[] q = question.Split('|');
		QNAAnswer = q[0];
		int oldType = qTypeIndex;
		if (QuestionList.PlanetNames.HasString(QNAAnswer)) { qTypeIndex = 1; }
		else
		{
			for (int i = 0; i < QuestionList.ProbeNames.Length; i++)
			{
				if (QuestionList.ProbeNames[i] == QNAAnswer)
				{
					QNAAnswer = QuestionList.PlanetNames[i];
					qTypeIndex = 2;
					break;
				}
			}
		}

		AudioClip qAudio = null;
		QNAQuestionBar.GetComponent<AudioSource>().Stop();
		QNAQuestionBar.GetComponent<AudioSource>().clip = qAudio;

		if (qAudio == null)
			Debug.LogWarning(q[1] + " is not a valid audioclip in resources.");
		else
			QNAQuestionBar.GetComponent<AudioSource>().Play();

		QNAQuestionBar.text = q[2];
		QNAFeedBackBar.text = LanguageAssets.GetText("touchanswer");

		// A change of question type swaps the groups at once; the same type keeps the animated
		// return of wrong answers.
		if (oldType != qTypeIndex)
		{
			oldType = qTypeIndex;
			InstantResetAllNodes();
		}
		else
		{
			ResetAllNodes();
		}
		PlanetObjects.SetActive(qTypeIndex == 1);
		ProbeObjects.SetActive(qTypeIndex == 2);
		QNACorrectDialogue.SetActive(false);
		QNATryAgainDialogue.SetActive(false);
	}

	/// <summary>
	/// Waits for the wrong answer's spin to finish and stops if the quiz UI has closed meanwhile.
	/// The dialogue then grows over 0.25 s, plays the sound, holds for 0.5 s and slides 2000 units
	/// down over 0.25 s before it is hidden.
	/// </summary>
	IEnumerator ShowTryAgain()
	{
 		float waitTime = 1;
		float startTime = Time.realtimeSinceStartup;
		yield return StartCoroutine(WaitForTweenBadToFinish());
		if (!QNAUI.active) yield break;

		QNATryAgainDialogue.transform.localPosition = Vector3.zero;
		QNATryAgainDialogue.SetActive(true);

		startTime = Time.realtimeSinceStartup; waitTime = 0.25f;
		while (Time.realtimeSinceStartup - startTime < waitTime)
		{
			QNATryAgainDialogue.transform.localScale = Vector3.one * (Time.realtimeSinceStartup - startTime)/waitTime;
			yield return null;
		}

		QNATryAgainDialogue.transform.localScale = Vector3.one;
		NGUITools.PlaySound(QNATryAgainAudio);
		startTime = Time.realtimeSinceStartup; waitTime = 0.5f;
		while (Time.realtimeSinceStartup - startTime < waitTime)
		{
			yield return null;
		}
		startTime = Time.realtimeSinceStartup; waitTime = 0.25f;
		while (Time.realtimeSinceStartup - startTime < waitTime)
		{
			QNATryAgainDialogue.transform.localPosition = -Vector3.up *2000*(Time.realtimeSinceStartup - startTime)/waitTime;
			yield return null;
		}
		QNATryAgainDialogue.SetActive(false);
	}

	/// <summary>
	/// Slides the dialogue from 1000 units above the centre down to it over 0.5 s and plays the
	/// sound. The dialogue stays until NewQuestion hides it.
	/// </summary>
	IEnumerator ShowCorrect()
	{
		QNACorrectDialogue.SetActive(true);
		float waitTime = 0.5f;
		float startTime = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - startTime < waitTime)
		{
			
			QNACorrectDialogue.transform.localPosition = 1000 * Vector3.up * (1-(Time.realtimeSinceStartup - startTime) / waitTime);
			yield return null;
		}
		QNACorrectDialogue.transform.localPosition = Vector3.zero;
		NGUITools.PlaySound(QNACorrectAudio);
	}

	/// <summary>
	/// Toggles the fun-fact clip that SetAudio placed on this object's AudioSource, but only while
	/// a body is open in the viewer.
	/// </summary>
	void ReadFunFact()
	{
		if (activeNodeData != null)
		{
			if (GetComponent<AudioSource>().isPlaying)
			{
				GetComponent<AudioSource>().Stop();
			}
			else
			{
				GetComponent<AudioSource>().Play();
			}
		}
	}

	/// <summary>
	/// Ignored during video playback or a pinch. A UI hit on anything other than the StarMap
	/// collider blocks the spin, while a miss allows it. Drag deltas rotate the model and also
	/// scroll the background texture.
	/// </summary>
	void SpinViewerPreview(int fingerIndex, Vector2 fingerPos, Vector2 delta)
	{
		if (isNodeVideo) return;
		if (isPinching) return;

		RaycastHit hit;
		if (Physics.Raycast(UICamera.mainCamera.ScreenPointToRay(Input.mousePosition), out hit))
		{
			if (hit.collider.name != "StarMap") // Kludge alert!
				return;
		}

		ViewedObjectModelPivot.RotateAround(Vector3.up, -delta.x * Time.deltaTime * 0.25f);
		ViewedObjectModelPivot.RotateAround(Vector3.right, delta.y * Time.deltaTime * 0.25f);
		ViewerBackground.GetComponent<Renderer>().material.mainTextureOffset += delta * Time.deltaTime * 0.1f;
	}

	void PinchViewerPreview(Vector2 fingerOne, Vector2 fingerTwo, float delta)
	{
		if (isNodeVideo) return;
		RaycastHit hit;
		if (Physics.Raycast(UICamera.mainCamera.ScreenPointToRay(Input.mousePosition), out hit))
		{
			if (hit.collider.name != "StarMap") // Kludge alert!
				return;
		}

		// The scale is clamped to [1,3] in full screen and to [0.5,2] otherwise. For example, 1.9
		// plus a delta of 20 (×0.01) gives 2.1, which becomes 2 when windowed.
		float newScale = ViewedObjectModelPivot.transform.localScale.x;
		newScale += delta * 0.01f;
		if (isFullscreen)
		{
			newScale = Mathf.Max(newScale, 1f);
			newScale = Mathf.Min(newScale, 3f);
		}
		else
		{
			newScale = Mathf.Max(newScale, 0.5f);
			newScale = Mathf.Min(newScale, 2f);
		}
		ViewedObjectModelPivot.transform.localScale = Vector3.one * newScale;
	}

	void TapViewerPreview(Vector2 fingerPos)
	{
		if (fingerPos.y < Screen.height * 0.25f) return;
		if (fingerPos.y > Screen.height * 0.25f) return;
		if (!isFullscreen && fingerPos.x < Screen.width * 0.5f) return;
		ToggleFullScreen();
	}

	void ToggleFullScreen()
	{
		// While a moon is shown, the full-screen moon panel is toggled instead of the model's
		// full-screen mode.
		if (MoonInViewer.IsMoonShown) {
			fullscreenMoonPanel.SetActive(!fullscreenMoonPanel.activeSelf);
			return;
		}
		if (isFullscreen)
		{
			ToggleFullScreenOff();
		}
		else
		{
			ToggleFullScreenOn();
		}
	}

	/// <summary>
	/// Centres the model, doubles its scale and raises it to y 50. A scale of 2 lies inside the
	/// full-screen pinch range of [1,3].
	/// </summary>
	void ToggleFullScreenOn()
	{
		isFullscreen = true;

		ViewedObjectModelPivot.GetComponent<PositionByScreen>().positionByX = 0;
		ViewedObjectModelPivot.transform.localScale = Vector3.one * 2;
		ViewedObjectModelPivot.transform.localPosition = ViewedObjectModelPivot.transform.localPosition.WithY(50);
		ViewerRightWingBackground.SetActive(false);
	}

	void ToggleFullScreenOff()
	{
		isFullscreen = false;
		ViewedObjectModelPivot.GetComponent<PositionByScreen>().positionByX = originalViewerObjectPosition;
		ViewedObjectModelPivot.transform.localScale = Vector3.one;
		ViewedObjectModelPivot.transform.localPosition = ViewedObjectModelPivot.transform.localPosition.WithY(0);
		ViewerRightWingBackground.SetActive(true);
	}

	/// <summary>
	/// Probe data is shown only when the probe group is active and the asset name lacks MOON. In
	/// that case the statistics button becomes fully transparent, matching SetDataS refusing to
	/// switch. The widget collider is added again after the label text changes.
	/// </summary>
	void SetDataFF()
	{
		ViewerTextPanel.ResetPosition();
		bool showProbeData = ProbeObjects.activeSelf && !activeNodeData.assetName.ToUpper().Contains("MOON");
		ViewedObjectFunFact.text = activeNodeData.GetFunFact(showProbeData);
		ViewerBTNBG_st.color = Color.white.WithAlpha(showProbeData ? 0 : 0.75f);
		ViewerBTNBG_ff.color = Color.green.WithAlpha(0.75f);
		GetComponent<AudioSource>().clip = audioClipFF;
		ViewerTextPanel.ResetPosition();
		NGUITools.AddWidgetCollider(ViewedObjectFunFact.gameObject);
	}
	/// <summary>
	/// Does nothing for probe data, so the fun-fact text stays.
	/// </summary>
	void SetDataS()
	{
		bool showProbeData = ProbeObjects.activeSelf && !activeNodeData.assetName.ToUpper().Contains("MOON");

		if (showProbeData)
		{
			return;
		}

		ViewerTextPanel.ResetPosition();
		ViewedObjectFunFact.text = activeNodeData.GetStatistics();
		ViewerBTNBG_ff.color = Color.white.WithAlpha(0.75f);
		ViewerBTNBG_st.color = Color.green.WithAlpha(0.75f);
		GetComponent<AudioSource>().clip = audioClipStat;
		ViewerTextPanel.ResetPosition();
		NGUITools.AddWidgetCollider(ViewedObjectFunFact.gameObject);
	}

	/// <summary>
	/// Frees memory on every selection. In quiz mode, nodes with an empty asset name are ignored
	/// and any other tap is graded without opening the viewer. In explore mode the hints are hidden
	/// and the idle timer restarts at 0, but only when exploreModeTapMe has entries. forceStart 1
	/// or 2 switches to the planet or probe group before the viewer opens.
	/// </summary>
	void SetNode(Node node)
	{
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		if (MapMode == MapModeVersions.QNA)
		{
			if (node.mNodeData.assetName == string.Empty) return;
			TestAnswer(node);
			return;
		}

		foreach (GameObject o in exploreModeTapMe)
		{
			o.SetActive(false);
			lastTappedTimer = 0;
		}
		if (node.forceStart == 1)
		{
			PlanetObjects.SetActive(true);
			ProbeObjects.SetActive(false);
		} else if (node.forceStart == 2) {
			PlanetObjects.SetActive(false);
			ProbeObjects.SetActive(true);
		}

		NodeData nData = node.mNodeData;
		currentNode = node;
		SetNode(nData);
		ViewerNextNodeButton.SetActive(node.nextNode != null);
		ViewerPrevNodeButton.SetActive(node.prevNode != null);
	}

	void SetNode(NodeData nData)
	{
		// Closing the previous viewer first removes its gesture handlers, so the handlers added
		// below are never subscribed twice.
		if (activeNodeData != null)
		{
			CloseViewer();
		}

		// A node whose secondary prefab is named Rocket opens nothing, although any previous
		// viewer has already been closed.
		if (nData.mModelSecondaryViewerPrefab.name == "Rocket") { return; }

		if (!isTrackingDemo) { PlayerPrefs.SetInt("ObjectsViewed", PlayerPrefs.GetInt("ObjectsViewed") + 1); }
		PlayerPrefs.Save();

		activeNodeData = nData;

		// The probe symbol is used while the probe group is active. Spinning and pinching are
		// enabled for every symbol except Anomaly and MoonNoSpin.
		NodeData.Symbol s = ProbeObjects.activeSelf ? activeNodeData.mSymbolSecondary : activeNodeData.mSymbol;
		if (s != NodeData.Symbol.Anomaly && s != NodeData.Symbol.MoonNoSpin)
		{
			FingerGestures.OnFingerDragMove += SpinViewerPreview;
			FingerGestures.OnPinchMove += PinchViewerPreview;
		}

		foreach (UISprite o in ViewedObjectIcons)
		{
			o.enabled = false;
		}

		// Maps symbols to icon slots: Anomaly 0, Star 1, Satellite 2, DwarfPlanet 3, both moon
		// symbols 4. Any other symbol shows no icon. ViewedObjectIcons needs at least five
		// entries.
		int index = (s == NodeData.Symbol.Anomaly) ? 0
			: (s == NodeData.Symbol.Star) ? 1
			: (s == NodeData.Symbol.Satellite) ? 2
			: (s == NodeData.Symbol.Moon || s == NodeData.Symbol.MoonNoSpin) ? 4
			: (s == NodeData.Symbol.DwarfPlanet) ? 3
			: -1;
		if (index != -1)
		{
			ViewedObjectIcons[index].enabled = true;
		}

		// Each child is unparented before Destroy, because Destroy waits for the end of the frame;
		// without that, childCount would never drop and the loop would not end.
		while (ViewedObjectModelPivot.childCount != 0)
		{
			Transform child = ViewedObjectModelPivot.GetChild(0);
			child.parent = null;
			Destroy(child.gameObject);
		}

		ViewedObjectModelPivot.localRotation = Quaternion.identity;

		// Uses the planet prefab when the planet group is active and the prefab exists; otherwise
		// it uses the secondary prefab.
		GameObject viewerObject = Instantiate((PlanetObjects.activeSelf && nData.mModelViewerPrefab != null) ? nData.mModelViewerPrefab : nData.mModelSecondaryViewerPrefab);
		// A prefab whose name contains VIDEO marks a video node, and Update then stops the
		// background music.
		isNodeVideo = viewerObject.name.ToUpper().Contains("VIDEO");
		viewerObject.transform.parent = ViewedObjectModelPivot;
		viewerObject.transform.localPosition = Vector3.zero;
		viewerObject.transform.localRotation = Quaternion.identity;

		ViewedObjectModelPivot.gameObject.SetLayerRecursively(10);

		Resources.UnloadUnusedAssets();
		System.GC.Collect();

		// Started by name so that CloseViewer can stop it with StopCoroutine("SetAudio").
		StartCoroutine("SetAudio");

		TheViewer.SetActive(true);
		ViewedObjectName.text = nData.GetName(ProbeObjects.activeSelf);

		// A body with no fun fact has its full-screen button hidden and opens straight into full
		// screen.
		bool hasFunFact = activeNodeData.GetFunFact(ProbeObjects.activeSelf) != string.Empty;
		ViewerFullScreenButton.SetActive(hasFunFact);
		if (!hasFunFact)
		{
			ToggleFullScreenOn();
		}
		SetDataFF();

		FingerGestures.OnTap += TapViewerPreview;
	}

	/// <summary>
	/// Each clip is loaded from a downloaded local file when one exists, otherwise from Resources
	/// under the current language folder. The name clip plays 0.5 s later on a temporary object.
	/// The fun-fact clip is stored on this object's AudioSource for ReadFunFact.
	/// </summary>
	IEnumerator SetAudio() {
		AudioClip plName = null;
		string localFile = LanguageAssetsDownloader.GetLocalAudioPath(activeNodeData.GetNameAudio(ProbeObjects.activeSelf));
		if(File.Exists(localFile))
		{
			WWW clip = new WWW("file:///" + localFile);
			while(!clip.isDone) yield return null;
			plName = clip.GetAudioClip ();
		} else {
            plName = Resources.Load(LanguageAssets.currentLanguage + "/" + activeNodeData.GetNameAudio(ProbeObjects.activeSelf), typeof(AudioClip)) as AudioClip;
		}

		if (plName != null)
			StartCoroutine(WaitAndPlay(0.5f, plName));

		localFile = LanguageAssetsDownloader.GetLocalAudioPath(activeNodeData.GetFunFactAudio(ProbeObjects.activeSelf));
		if(File.Exists(localFile))
		{
			WWW clip = new WWW("file:///" + localFile);
			while(!clip.isDone) yield return null;
			audioClipFF = clip.GetAudioClip ();
		} else {
            audioClipFF = Resources.Load(LanguageAssets.currentLanguage + "/" + activeNodeData.GetFunFactAudio(ProbeObjects.activeSelf), typeof(AudioClip)) as AudioClip;
		}
		this.GetComponent<AudioSource>().clip = audioClipFF;
	}

	/// <summary>
	/// Relies on the previous-node button being active only when prevNode is non-null.
	/// </summary>
	public void PrevNode()
	{
		currentNode = currentNode.prevNode;
		SetNode(currentNode.mNodeData);
		ViewerNextNodeButton.SetActive(currentNode.nextNode != null);
		ViewerPrevNodeButton.SetActive(currentNode.prevNode != null);
	}
	public void NextNode()
	{
		currentNode = currentNode.nextNode;
		SetNode(currentNode.mNodeData);
		ViewerNextNodeButton.SetActive(currentNode.nextNode != null);
		ViewerPrevNodeButton.SetActive(currentNode.prevNode != null);
	}

	/// <summary>
	/// Flips the planet group, then sets probes to the opposite of the new planet state, so exactly
	/// one of the two is active. Full screen is turned off before the rebuild and restored
	/// afterwards, because CloseViewer and SetNode change it.
	/// </summary>
	public void ToggleViewerPrefab()
	{
		bool wasFullscreen = isFullscreen;
		if (wasFullscreen) { ToggleFullScreenOff(); }
		
		PlanetObjects.SetActive(!PlanetObjects.activeSelf);
		ProbeObjects.SetActive(!PlanetObjects.activeSelf);
		NodeData d = activeNodeData;
		CloseViewer();
		SetNode(d);

		if (wasFullscreen) { ToggleFullScreenOn(); }
	}

	/// <summary>
	/// Plays a non-spatial one-shot source and destroys it one second after the clip would end.
	/// </summary>
	IEnumerator WaitAndPlay(float delay, AudioClip audio)
	{
		if (audio == null) yield break;
		yield return new WaitForSeconds(delay);
		GameObject g = new GameObject("audio");
		g.AddComponent<AudioSource>().clip = audio;
		g.GetComponent<AudioSource>().spatialBlend = 0;
		g.GetComponent<AudioSource>().Play();
		Destroy(g, audio.length + 1);
	}

	/// <summary>
	/// Undoes everything SetNode set up: audio loading, playback, the video flag, gesture handlers,
	/// full screen and the open body.
	/// </summary>
	void CloseViewer()
	{
		// A clip still loading belongs to the body that is closing.
		StopCoroutine("SetAudio");
		GetComponent<AudioSource>().Stop();
		isNodeVideo = false;
		FingerGestures.OnFingerDragMove -= SpinViewerPreview;
		FingerGestures.OnPinchMove -= PinchViewerPreview;
		FingerGestures.OnTap -= TapViewerPreview;
		ToggleFullScreenOff();
		TheViewer.SetActive(false);
		activeNodeData = null;
	}

	public static bool IsTweeningObjects() { return instance.isTweening; }

	/// <summary>
	/// A locked group shows its helper and does not animate. The request is also ignored while the
	/// group is shown or another transition runs. TweeningCheck guards the transition.
	/// </summary>
	void ShowScalar()
	{
		if (!ScalarUnlockable.isUnlocked)
		{
			ScalarObjectsLockedHelper.SetActive(true);
			return;
		}
		
		if (ScalarObjects.activeSelf || isTweening ) return;
		NGUITools.PlaySound(TransitionSound);
		StartCoroutine(TweeningCheck());
		StartCoroutine("TweenToScalar");
	}

	void ShowPlanets()
	{
		if (PlanetObjects.active || isTweening) return;
		NGUITools.PlaySound(TransitionSound);
		StartCoroutine(TweeningCheck());
		StartCoroutine("TweenToPlanets");
	}

	void ShowSolarSystem()
	{
		if (!SolarSystemUnlockable.isUnlocked)
		{
			SolarSystemLockedHelper.SetActive(true);
			return;
		}

		if (SolarSystemObjects.activeSelf || isTweening) return;
		NGUITools.PlaySound(TransitionSound);
		StartCoroutine(TweeningCheck());
		StartCoroutine(TweenToSolar());
	}

	/// <summary>
	/// ResetAll first stops every coroutine on this behaviour, including audio loading and quiz
	/// tweens, and clears isTweening.
	/// </summary>
	void ShowPlanetsInstant()
	{
		ResetAll();
		ScalarObjects.SetActive(false);
		ProbeObjects.SetActive(false);
		PlanetObjects.SetActive(true);
	}

	void ShowProbesInstant()
	{
		ResetAll();
		ScalarObjects.SetActive(false);
		ProbeObjects.SetActive(true);
		PlanetObjects.SetActive(false);
	}
	
	void ShowProbes()
	{
		if (ProbeObjects.active || isTweening) return;
		NGUITools.PlaySound(TransitionSound);
		StartCoroutine(TweeningCheck());
		StartCoroutine("TweenToProbes");
	}

	void ShowAstronaut()
	{
		AstronautCode.SetActive(true);
	}
	void ShowAstronaut2()
	{
		AstronautCode2.SetActive(true);
	}

	/// <summary>
	/// Returns both groups and the four chart planes to their closed resting places after
	/// StopAllCoroutines has cut any tween short.
	/// </summary>
	void ResetAll()
	{
		isTweening = false;
		StopAllCoroutines();
		PlanetObjects.transform.localPosition = Vector3.zero;
		PlanetObjects.transform.localRotation = Quaternion.identity;

		ProbeObjects.transform.localPosition = Vector3.zero;
		ProbeObjects.transform.localRotation = Quaternion.identity;

		ChartPlane[0].transform.localPosition = new Vector3(-3, 0, 2.293945f);
		ChartPlane[1].transform.localPosition = new Vector3(3, 0, 2.293945f);
		ChartPlane[2].transform.localPosition = new Vector3(-3, 0, -2.293945f);
		ChartPlane[3].transform.localPosition = new Vector3(3, 0, -2.293945f);
	}

	/// <summary>
	/// Checks before each frame's yield: if ExploreModeUI has been hidden, for example by opening
	/// the viewer, everything is reset and stopped. It ends as soon as isTweening is false.
	/// </summary>
	IEnumerator TweeningCheck()
	{
		while (true)
		{
			if (!ExploreModeUI.active)
			{
				ResetAll();
				yield break;
			}
			yield return null;
			if (!isTweening) yield break;
		}
	}

	/// <summary>
	/// Hides each visible group in turn, probes then planets then solar, before showing the scalar
	/// set and spreading the planes.
	/// </summary>
	IEnumerator TweenToScalar()
	{
		isTweening = true;
	
		if (ProbeObjects.active) { yield return StartCoroutine(TweenHideProbes()); }
		if (PlanetObjects.active) { yield return StartCoroutine(TweenHidePlanets()); }
		if (SolarSystemObjects.activeSelf) { yield return StartCoroutine(TweenHideSolar()); }

		CelestialObjects.SetActive(false);
		ScalarObjects.SetActive(true);
		yield return StartCoroutine(TweenShowSpace());
		isTweening = false;
	}

	/// <summary>
	/// From the scalar view the planes close first and the planets grow in. Otherwise the planes
	/// spread as a backdrop, other groups hide, the planets grow in and the planes close again.
	/// </summary>
	IEnumerator TweenToPlanets()
	{
		isTweening = true;
		if (ScalarObjects.activeSelf){
			yield return StartCoroutine(TweenHideSpace());
			ScalarObjects.SetActive(false);
			yield return StartCoroutine(TweenShowPlanets());
		} else {
			yield return StartCoroutine(TweenShowSpace());
			if (ProbeObjects.active) { yield return StartCoroutine(TweenHideProbes()); }
			if (SolarSystemObjects.activeSelf) { yield return StartCoroutine(TweenHideSolar()); }
			yield return StartCoroutine(TweenShowPlanets());
			yield return StartCoroutine(TweenHideSpace());
		}
		CelestialObjects.SetActive(true);
		isTweening = false;
	}

	IEnumerator TweenToProbes()
	{
		isTweening = true;

		if (ScalarObjects.activeSelf)
		{
			yield return StartCoroutine(TweenHideSpace());
			ScalarObjects.SetActive(false);
			yield return StartCoroutine(TweenShowProbes());
		}
		else {
			yield return StartCoroutine(TweenShowSpace());
			if (PlanetObjects.active) { yield return StartCoroutine(TweenHidePlanets()); }
			if (SolarSystemObjects.activeSelf) { yield return StartCoroutine(TweenHideSolar()); }
			yield return StartCoroutine(TweenShowProbes());
			yield return StartCoroutine(TweenHideSpace());
		}
		CelestialObjects.SetActive(true);
		isTweening = false;
	}

	/// <summary>
	/// Unlike the planet and probe transitions, this leaves the planes spread and does not change
	/// CelestialObjects.
	/// </summary>
	IEnumerator TweenToSolar()
	{
		isTweening = true;
		yield return StartCoroutine(TweenShowSpace());
		if (ProbeObjects.active) { yield return StartCoroutine(TweenHideProbes()); }
		if (PlanetObjects.active) { yield return StartCoroutine(TweenHidePlanets()); }
		yield return StartCoroutine(TweenShowSolar());
		isTweening = false;
	}

	/// <summary>
	/// Vector3.Lerp clamps t to [0,1], so the last frame's overshoot past one second lands exactly
	/// on the closed positions.
	/// </summary>
	public IEnumerator TweenHideSpace()
	{
		if (!isSpaceOpen) yield break;
		float tweenTime = 1;
		float startTime = Time.realtimeSinceStartup;
		float timeElapsed = 0;
		while (timeElapsed < tweenTime)
		{
			timeElapsed = Time.realtimeSinceStartup - startTime;
			ChartPlane[0].transform.localPosition = Vector3.Lerp(new Vector3(-9, 0, 6.881835f), new Vector3(-3, 0, 2.293945f), timeElapsed / tweenTime); ;
			ChartPlane[1].transform.localPosition = Vector3.Lerp(new Vector3(9, 0, 6.881835f), new Vector3(3, 0, 2.293945f), timeElapsed / tweenTime);
			ChartPlane[2].transform.localPosition = Vector3.Lerp(new Vector3(-9, 0, -6.881835f), new Vector3(-3, 0, -2.293945f), timeElapsed / tweenTime);
			ChartPlane[3].transform.localPosition = Vector3.Lerp(new Vector3(9, 0, -6.881835f), new Vector3(3, 0, -2.293945f), timeElapsed / tweenTime);
			yield return null;
		}
		ChartPlane[0].transform.localPosition = new Vector3(-3, 0, 2.293945f);
		ChartPlane[1].transform.localPosition = new Vector3(3, 0, 2.293945f);
		ChartPlane[2].transform.localPosition = new Vector3(-3, 0, -2.293945f);
		ChartPlane[3].transform.localPosition = new Vector3(3, 0, -2.293945f);
		isSpaceOpen = false;
	}

	/// <summary>
	/// Moves the four planes outward over one real-time second; Lerp clamps any overshoot.
	/// </summary>
	public IEnumerator TweenShowSpace()
	{
		if (isSpaceOpen) yield break;
		float tweenTime = 1;
		float startTime = Time.realtimeSinceStartup;
		float timeElapsed = 0;
		while (timeElapsed < tweenTime)
		{
			timeElapsed = Time.realtimeSinceStartup - startTime;
			ChartPlane[0].transform.localPosition = Vector3.Lerp(new Vector3(-3, 0, 2.293945f), new Vector3(-9, 0, 6.881835f + 2.293945f), timeElapsed / tweenTime); ;
			ChartPlane[1].transform.localPosition = Vector3.Lerp(new Vector3(3, 0, 2.293945f), new Vector3(9, 0, 6.881835f + 2.293945f), timeElapsed / tweenTime);
			ChartPlane[2].transform.localPosition = Vector3.Lerp(new Vector3(-3, 0, -2.293945f), new Vector3(-9, 0, -6.881835f - 2.293945f), timeElapsed / tweenTime);
			ChartPlane[3].transform.localPosition = Vector3.Lerp(new Vector3(3, 0, -2.293945f), new Vector3(9, 0, -6.881835f - 2.293945f), timeElapsed / tweenTime);
			yield return null;
		}
		ChartPlane[0].transform.localPosition = new Vector3(-9, 0, 6.881835f + 2.293945f);
		ChartPlane[1].transform.localPosition = new Vector3(9, 0, 6.881835f + 2.293945f);
		ChartPlane[2].transform.localPosition = new Vector3(-9, 0, -6.881835f - 2.293945f);
		ChartPlane[3].transform.localPosition = new Vector3(9, 0, -6.881835f - 2.293945f);
		isSpaceOpen = true;
	}

	/// <summary>
	/// Scale runs from 1 to 0 with one full turn. It is reset to one after deactivation so a later
	/// show starts from a known state.
	/// </summary>
	IEnumerator TweenHidePlanets()
	{
		float tweenTime = 1;

		float startTime = Time.realtimeSinceStartup;
		float timeElapsed = 0;
		while (timeElapsed < tweenTime)
		{
			timeElapsed = Time.realtimeSinceStartup - startTime;
			PlanetObjects.transform.localRotation = Quaternion.Euler(Vector3.up * 360 * Mathf.Clamp01(timeElapsed / tweenTime));
			PlanetObjects.transform.localScale = Vector3.one * (tweenTime - Mathf.Clamp01(timeElapsed / tweenTime));
			yield return null;
		}
		PlanetObjects.transform.localScale = Vector3.one;
		PlanetObjects.SetActive(false);
		PlanetObjects.transform.localRotation = Quaternion.identity;
	}
	
	IEnumerator TweenShowPlanets()
	{
		float tweenTime = 1;
		float startTime = Time.realtimeSinceStartup;
		float timeElapsed = 0;
		PlanetObjects.transform.localRotation = Quaternion.identity;
		PlanetObjects.transform.localScale = Vector3.one * 0.0001f;
		PlanetObjects.SetActive(true);
		while (timeElapsed < tweenTime)
		{
			timeElapsed = Time.realtimeSinceStartup - startTime;
			PlanetObjects.transform.localRotation = Quaternion.Euler(Vector3.up * 360 * Mathf.Clamp01(timeElapsed / tweenTime));
			PlanetObjects.transform.localScale = Vector3.one * (Mathf.Clamp01(timeElapsed / tweenTime));
			yield return null;
		}
		PlanetObjects.transform.localRotation = Quaternion.identity;
		PlanetObjects.transform.localScale = Vector3.one;
	}

	IEnumerator TweenHideProbes()
	{
		float tweenTime = 1;
		float startTime = Time.realtimeSinceStartup;
		float timeElapsed = 0;
		while (timeElapsed < tweenTime)
		{
			timeElapsed = Time.realtimeSinceStartup - startTime;
			ProbeObjects.transform.localRotation = Quaternion.Euler(Vector3.up * 360 * Mathf.Clamp01(timeElapsed / tweenTime));
			ProbeObjects.transform.localScale = Vector3.one * (tweenTime - Mathf.Clamp01(timeElapsed / tweenTime));
			yield return null;
		}
		ProbeObjects.SetActive(false);
		ProbeObjects.transform.localScale = Vector3.one;
		ProbeObjects.transform.localRotation = Quaternion.identity;
	}
	
	IEnumerator TweenShowProbes()
	{
		float tweenTime = 1;
		float startTime = Time.realtimeSinceStartup;
		float timeElapsed = 0;
		ProbeObjects.transform.localRotation = Quaternion.identity;
		ProbeObjects.transform.localScale = Vector3.one * 0.0001f;
		ProbeObjects.SetActive(true);
		while (timeElapsed < tweenTime)
		{
			timeElapsed = Time.realtimeSinceStartup - startTime;
			ProbeObjects.transform.localRotation = Quaternion.Euler(Vector3.up * 360 * Mathf.Clamp01(timeElapsed / tweenTime));
			ProbeObjects.transform.localScale = Vector3.one * (Mathf.Clamp01(timeElapsed / tweenTime));
			yield return null;
		}
		ProbeObjects.transform.localRotation = Quaternion.identity;
		ProbeObjects.transform.localScale = Vector3.one;
	}



	IEnumerator TweenShowSolar()
	{
		float tweenTime = 1;
		float startTime = Time.realtimeSinceStartup;
		float timeElapsed = 0;
		SolarSystemObjects.transform.localRotation = Quaternion.identity;
		SolarSystemObjects.transform.localScale = Vector3.one * 0.0001f;
		SolarSystemObjects.SetActive(true);
		while (timeElapsed < tweenTime)
		{
			timeElapsed = Time.realtimeSinceStartup - startTime;
			SolarSystemObjects.transform.localRotation = Quaternion.Euler(Vector3.up * 360 * Mathf.Clamp01(timeElapsed / tweenTime));
			SolarSystemObjects.transform.localScale = Vector3.one * (Mathf.Clamp01(timeElapsed / tweenTime));
			yield return null;
		}
		SolarSystemObjects.transform.localRotation = Quaternion.identity;
		SolarSystemObjects.transform.localScale = Vector3.one;
	}

	IEnumerator TweenHideSolar()
	{
		float tweenTime = 1;
		float startTime = Time.realtimeSinceStartup;
		float timeElapsed = 0;
		while (timeElapsed < tweenTime)
		{
			timeElapsed = Time.realtimeSinceStartup - startTime;
			SolarSystemObjects.transform.localRotation = Quaternion.Euler(Vector3.up * 360 * Mathf.Clamp01(timeElapsed / tweenTime));
			SolarSystemObjects.transform.localScale = Vector3.one * (tweenTime - Mathf.Clamp01(timeElapsed / tweenTime));
			yield return null;
		}

		SolarSystemObjects.SetActive(false);
		SolarSystemObjects.transform.localScale = Vector3.one;
		SolarSystemObjects.transform.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// Stores 1, which Start reads on the next launch to keep the tip hidden.
	/// </summary>
	private void DontShowTipAgain()
	{
		PlayerPrefs.SetInt("showTip", 1);
		PlayerPrefs.Save();
	}
}
