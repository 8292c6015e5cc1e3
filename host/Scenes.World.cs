/*
 * Builds the world of the main scene: the AR camera, the node controller and a "Nodes" root that
 * holds every layout group at twenty times scale. Ten bodies and ten probes become nodes inside
 * sized slots, each set linked into its own ring. The moon, rocket, scalar, solar system, chart,
 * hint and figure groups follow, and then the printed pieces with their shared authorisation and
 * VR windows. The helpers talk through static fields, so World must set them in order. `nodes` and
 * `planetObjects` are needed before Rocket and ScalarAndSolar, `arCamera` before the LookAt,
 * `darkCircles` before Figure, and ScalarAndSolar must run before the placemat reads
 * `scalarAdjustment`.
 */
using UnityEngine;
using Vuforia;

/// <summary>
/// The world of the main scene: the AR camera, the map pieces, and the node layout that follows
/// them, with the bodies, the probes and the other groups of the explore mode.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// These are parallel arrays: index i ties a body, its probe and its slot size together. The
	/// loops below assume exactly ten entries.
	/// </summary>
	public static readonly string[] bodies = { "Sun", "Mercury", "Venus", "Earth", "Mars", "Jupiter", "Saturn", "Uranus", "Neptune", "Pluto" };
	public static readonly string[] probes = { "SolarProbe", "Mariner", "Magellan", "ISS", "Rover", "Galileo", "Cassini", "Pioneer", "Voyager", "NewHorizons" };
	static readonly float[] sizes = { 1f, 0.3f, 0.45f, 0.5f, 0.4f, 0.9f, 0.8f, 0.6f, 0.6f, 0.25f };
	// Orbits a second in the solar system view: Earth's tenth of an orbit, the others after it.
	static readonly float[] orbitSpeeds = { 0, 0.415f, 0.163f, 0.1f, 0.053f, 0.0084f, 0.0034f, 0.0012f, 0.0006f, 0.0004f };

	static Camera arCamera;
	static GameObject nodes, planetObjects, probeObjects;
	static PlanetScalar planetScalar;

	// A viewer model: a prefab the viewer copies.
	static GameObject Model(string name)
	{
		GameObject model = Build.Make(name, null);
		model.AddComponent<Renderer>();
		// Every model made here spins with the same rotate amount of 30 about y.
		model.AddComponent<PlanetRotate>().rotateAmount = new Vector3(0, 30, 0);
		return model;
	}

	static NodeData Data(string assetName, NodeData.Symbol symbol, NodeData.Symbol secondary, GameObject model, GameObject secondaryModel)
	{
		return new NodeData { assetName = assetName, mSymbol = symbol, mSymbolSecondary = secondary, mModelViewerPrefab = model, mModelSecondaryViewerPrefab = secondaryModel };
	}

	/// <summary>
	/// The body is made at the slot's origin, so the node takes its place and scale from the slot.
	/// </summary>
	static Node NodeAt(string name, GameObject slot, NodeData data)
	{
		GameObject body = Build.Body(name, slot, 0, 0, 0);
		Node node = body.AddComponent<Node>();
		node.mNodeData = data;
		return node;
	}

	// The viewer's previous and next walk round the chain.
	static void Link(Node[] chain)
	{
		for (int i = 0; i < chain.Length; i++)
		{
			// Adding Length - 1 before the modulo keeps the index from going negative. With ten
			// nodes, i = 0 gets chain[9] as previous, and i = 9 gets chain[0] as next. A single
			// node links to itself, and an empty array does nothing.
			chain[i].prevNode = chain[(i + chain.Length - 1) % chain.Length];
			chain[i].nextNode = chain[(i + 1) % chain.Length];
		}
	}

	// A printed piece the camera can find; its scale is its size in the world.
	static GameObject Piece(string name, float x, float z, float scale, GameObject authCheck, GameObject vrUnlocked)
	{
		// Every piece sits at y -45, the same height as the Nodes root.
		GameObject piece = Build.Make(name, null, x, -45, z);
		piece.transform.localScale = Vector3.one * scale;
		piece.AddComponent<TrackableBehaviour>();
		MapPieceTrackableEventHandler handler = piece.AddComponent<MapPieceTrackableEventHandler>();
		handler.authCheck = authCheck;
		handler.vrUnlockedScreen = vrUnlocked;
		return piece;
	}

	static void World()
	{
		arCamera = Build.Make("ARCamera", null).AddComponent<Camera>();
		// A positive x angle tilts the camera down by 10 degrees. The "MainCamera" tag lets
		// Camera.main find it.
		arCamera.transform.localRotation = Quaternion.Euler(10, 0, 0);
		arCamera.tag = "MainCamera";
		arCamera.gameObject.AddComponent<VuforiaBehaviour>();
		main.ARCamera = arCamera.GetComponent<VuforiaBehaviour>();
		Build.Make("SunLight", null).AddComponent<Light>();

		NodeController nodeController = Build.Make("NodeController", null).AddComponent<NodeController>();
		nodeController.maxRange = 30;
		nodeController.minMaxRange = 10;
		nodeController.maxScale = 1.5f;

		// The layout sits on the map, 20 units to a map unit, where the camera looks.
		nodes = Build.Make("Nodes", null, 0, -45, 255);
		// At 20 units to a map unit, the Sun slot's local x of -4.5 ends up 90 units left of the
		// root.
		nodes.transform.localScale = Vector3.one * 20;
		main.Nodes = nodes;
		GameObject surface = Build.Make("MapSurface", nodes);
		// The flat collider covers 12 by 8 map units. Its layer 8 is the one MainScene names
		// "Map", and View.CanTap refuses objects on that layer.
		surface.AddComponent<BoxCollider>().size = new Vector3(12, 0, 8);
		surface.layer = 8;

		planetObjects = Hidden(Build.Make("PlanetObjects", nodes));
		probeObjects = Hidden(Build.Make("ProbeObjects", nodes));
		main.PlanetObjects = planetObjects;
		main.ProbeObjects = probeObjects;
		planetScalar = planetObjects.AddComponent<PlanetScalar>();
		GameObject[] slots = new GameObject[10];
		Node[] planetNodes = new Node[10], probeNodes = new Node[10];
		for (int i = 0; i < 10; i++)
		{
			// Index 0 is a star and index 9 a dwarf planet; the rest are planets. Probe nodes take
			// the same symbol as their body.
			NodeData.Symbol symbol = i == 0 ? NodeData.Symbol.Star : i == 9 ? NodeData.Symbol.DwarfPlanet : NodeData.Symbol.Planet;
			// The solar probe's view is a film.
			GameObject planetModel = Model(bodies[i] + "Model"), probeModel = Model(probes[i] + (i == 0 ? "Video" : "Model"));
			// Slots are spaced one map unit apart: i = 0 is at -4.5 and i = 9 at 4.5, centred on
			// the root.
			slots[i] = Build.Make(bodies[i] + "Slot", planetObjects, -4.5f + i, 1, 0);
			slots[i].transform.localScale = Vector3.one * sizes[i];
			planetNodes[i] = NodeAt(bodies[i], slots[i], Data(bodies[i], symbol, NodeData.Symbol.Satellite, planetModel, probeModel));
			GameObject probeSlot = Build.Make(probes[i] + "Slot", probeObjects, -4.5f + i, 1, 0);
			probeSlot.transform.localScale = Vector3.one * 0.4f;
			// The probe's node carries the same data as its body, with the body's asset name and
			// both prefabs.
			probeNodes[i] = NodeAt(probes[i], probeSlot, Data(bodies[i], symbol, NodeData.Symbol.Satellite, planetModel, probeModel));
			Engine.MakePrefab(planetModel);
			Engine.MakePrefab(probeModel);
		}
		// Planets and probes form separate rings, so previous and next never cross from one group
		// to the other.
		Link(planetNodes);
		Link(probeNodes);
		planetScalar.SUN = slots[0];
		planetScalar.MERCURY = slots[1];
		planetScalar.VENUS = slots[2];
		planetScalar.EARTH = slots[3];
		planetScalar.MARS = slots[4];
		planetScalar.JUPITER = slots[5];
		planetScalar.SATURN = slots[6];
		planetScalar.URANUS = slots[7];
		planetScalar.NEPTUNE = slots[8];
		planetScalar.PLUTO = slots[9];
		planetScalar.darkCircles = Hidden(Build.Make("DarkCircles", planetObjects));

		// The moon's model unlocks the moon film in the extras.
		GameObject moonModel = Model("MoonModel");
		moonModel.AddComponent<MoonInViewer>();
		LockObject key = Build.Make("MoonKey", moonModel).AddComponent<LockObject>();
		key.mType = LockObject.uType.Key;
		// The key lives inside the model. It can only come under the object named Viewer once the
		// viewer copies the model.
		key.key = "moonvideo";
		Engine.MakePrefab(moonModel);
		// The moon's slot shares Earth's x, since slot 3 is at -4.5 + 3 = -1.5, and sits higher at
		// 1.8.
		GameObject moonSlot = Build.Make("MoonSlot", planetObjects, -1.5f, 1.8f, 0);
		moonSlot.transform.localScale = Vector3.one * 0.25f;
		Node moon = NodeAt("Moon", moonSlot, Data("Moon", NodeData.Symbol.Moon, NodeData.Symbol.Moon, null, moonModel));
		// Only the moon's previous is set. The moon is outside the planet ring, so no planet's
		// previous or next leads to it.
		moon.prevNode = planetNodes[3];

		Rocket();
		ScalarAndSolar();

		// The planes' sharedMaterial and the swapper's fields refer to the same four Material
		// objects. A change to TL through the swapper therefore shows on ChartPlane0.
		Material[] quarters = { new Material { name = "TL" }, new Material { name = "TR" }, new Material { name = "BL" }, new Material { name = "BR" } };
		main.ChartPlane = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Index i picks the corner in the order TL, TR, BL, BR. Even indices go to x -3, odd
			// to x 3; 0 and 1 go to z +2.29, while 2 and 3 go to z -2.29.
			main.ChartPlane[i] = Build.Make("ChartPlane" + i, nodes, i % 2 == 0 ? -3 : 3, 0, i < 2 ? 2.293945f : -2.293945f);
			main.ChartPlane[i].AddComponent<Renderer>().sharedMaterial = quarters[i];
		}
		ChartImageSwapper swapper = Build.Make("ChartImages", null).AddComponent<ChartImageSwapper>();
		swapper.TL = quarters[0];
		swapper.TR = quarters[1];
		swapper.BL = quarters[2];
		swapper.BR = quarters[3];
		Build.Make("ChartFull", nodes).AddComponent<Renderer>().gameObject.AddComponent<ChartImageMain>();
		Build.Make("MoonChart", nodes).AddComponent<ChartModeObject>().objectType = ChartModeObject.ChartType.WithMoons;
		Build.Make("ClassicChart", nodes).AddComponent<ChartModeObject>().objectType = ChartModeObject.ChartType.Classic;

		GameObject start = Hidden(Build.Body("StartTapMe", nodes, 0, 1, -2.5f, 0.8f));
		// The glowing orb is drawn after the map; the chart planes keep the shared pictures.
		start.AddComponent<SetRenderQueue>();
		ScalePulse pulse = start.AddComponent<ScalePulse>();
		// The orb is made at 0.8, the same as the pulse's start scale, and grows to 1.
		pulse.startScale = 0.8f;
		pulse.endScale = 1;
		main.startTapMe = start;
		// Wrong answers are parked out of sight until the next question brings them back.
		main.wrongAnswers = Hidden(Build.Make("WrongAnswers", nodes));
		// The hints stand above the sun's slot at x -4.5 and Earth's at -1.5.
		main.exploreModeTapMe = new[] { TapMe("SunTapMe", nodes, -4.5f, 2.2f, 0), TapMe("EarthTapMe", nodes, -1.5f, 2, 0) };
		Build.Make("SelectOrb", nodes).AddComponent<SelectOrb>();

		// The two figures mirror each other at x 3.5 and x -3.5.
		Figure("AstroMan", "Astronaut", 3.5f, "ShowAstronaut", astroUnlock);
		Figure("CosmoMan", "Cosmonaut", -3.5f, "ShowAstronaut2", cosmoUnlock);

		// The pieces: the whole map, two halves, the placemat and the box's cover.
		GameObject authCheck = Hidden(Window(Build.Make("AuthCheck", ui, 0, 0, -400)));
		Build.Label("AuthCheckLabel", authCheck, "This device is not authorised.", 0, 40);
		// The OK button hides its own window. The VR window built below gets no close button here.
		Build.Button("AuthCheckOk", authCheck, 0, -60, null, null, "OK").AddComponent<HideShowOnClick>().HideThese = new[] { authCheck };
		GameObject vrUnlocked = Hidden(Window(Build.Make("VRUnlocked", ui, 0, 0, -400)));
		Build.Label("VRUnlockedLabel", vrUnlocked, "VR mode unlocked!");
		// The whole map's scale of 20 and z of 255 match the Nodes root. The halves sit at x ±60
		// with half that scale.
		Piece("Map_Full", 0, 255, 20, authCheck, vrUnlocked);
		Piece("Map_Left", -60, 255, 10, authCheck, vrUnlocked);
		Piece("Map_Right", 60, 255, 10, authCheck, vrUnlocked);
		GameObject placemat = Piece("Placemat", 0, 215, 10, authCheck, vrUnlocked);
		placemat.AddComponent<PlacematTrackerBehaviour>();
		main.placematTracker = placemat;
		// scalarAdjustment is set by ScalarAndSolar, which World has already called by this point.
		scalarAdjustment.placematPosition = Build.Make("PlacematAnchor", placemat).transform;
		GameObject cover = Piece("BoxCover", 0, 320, 10, authCheck, vrUnlocked);
		cover.AddComponent<BoxCoverScene>().mScene = Build.Make("BoxCoverScene", cover);
	}

	static GameObject Hidden(GameObject go)
	{
		// The object is returned so that calls can chain, as with Hidden(Window(...)) in both
		// files.
		go.SetActive(false);
		return go;
	}

	static GameObject TapMe(string name, GameObject parent, float x, float y, float z)
	{
		GameObject hint = Build.Make(name, parent, x, y, z);
		ScalePulse pulse = hint.AddComponent<ScalePulse>();
		// Tap hints pulse between 0.3 and 0.4, smaller than the start orb.
		pulse.startScale = 0.3f;
		pulse.endScale = 0.4f;
		return hint;
	}

	// A figure on the map that opens its head in the UI when tapped, once unlocked.
	static void Figure(string name, string figure, float x, string message, Unlockable unlock)
	{
		AstroMan man = Build.Make(name, nodes, x, 0.5f, 2.5f).AddComponent<AstroMan>();
		SendMessageOnClick click = Build.Body(figure, man.gameObject, 0, 0, 0, 0.5f).AddComponent<SendMessageOnClick>();
		// The figure sends its message to the controller's object, just as the viewer's buttons
		// do.
		click.target = main.gameObject;
		click.messageToSend = message;
		man.mUnlockable = unlock;
		// Reads darkCircles, so Figure must run after World has set it.
		man.ScalarMode = planetScalar.darkCircles;
	}

	static ScalarModeAdjustment scalarAdjustment;

	static void ScalarAndSolar()
	{
		GameObject scalar = Hidden(Build.Make("ScalarObjects", nodes));
		main.ScalarObjects = scalar;
		GameObject anchor = Build.Make("ScalarAnchor", scalar);
		GameObject content = Build.Make("ScalarContent", anchor);
		// The content's adjustment gets its anchor as its default position. The placemat's anchor
		// is added later.
		scalarAdjustment = content.AddComponent<ScalarModeAdjustment>();
		scalarAdjustment.defaultPosition = anchor.transform;
		// The copies are named with their index first, such as "0-Sun". They use the same x spread
		// and sizes as the slots.
		for (int i = 0; i < 10; i++) Build.Body(i + "-" + bodies[i], content, -4.5f + i, 1, 0, sizes[i]);
		// The hints stand above Jupiter (i = 5, x 0.5) and Saturn (i = 6, x 1.5).
		comparisonTapMe = new[] { TapMe("JupiterTapMe", content, 0.5f, 2, 0), TapMe("SaturnTapMe", content, 1.5f, 2, 0) };

		main.CelestialObjects = Hidden(Build.Make("CelestialObjects", nodes));
		Build.Make("AsteroidBelt", main.CelestialObjects);

		GameObject solar = Hidden(Build.Make("SolarSystemObjects", nodes));
		main.SolarSystemObjects = solar;
		Build.Make("SolarSun", solar).AddComponent<Renderer>();
		SolarSystemCounter counter = solar.AddComponent<SolarSystemCounter>();
		for (int i = 1; i < 10; i++)
		{
			// The orbit width grows by 0.45 per planet: Mercury 1.25, Earth 2.15, Pluto 4.85.
			// Depth is 60 % of that, so Earth's is 1.29.
			GameObject planet = Build.Make("Solar" + bodies[i], solar, 0.8f + 0.45f * i, 0.5f, 0);
			planet.AddComponent<Renderer>();
			EllipsisPathing path = planet.AddComponent<EllipsisPathing>();
			path.speed = orbitSpeeds[i];
			path.zRadius = (0.8f + 0.45f * i) * 0.6f;
			// Only Earth's path goes to the counter.
			if (i == 3) counter.earthPathing = path;
		}
		counter.timeLabel = Build.Label("SolarDate", solar, string.Empty, 0, 2.5f);
		// The date label turns toward the AR camera, so World must have set arCamera first.
		counter.timeLabel.gameObject.AddComponent<LookAt>().target = arCamera.transform;
		Build.Make("Calendar", solar).AddComponent<BoxCollider>().gameObject.AddComponent<SSTDisableCollider>();
	}

	static GameObject[] comparisonTapMe;

	static void Rocket()
	{
		// The slot sits at x 4.5 and z -3, where the rocket's tap hint below is also placed, at
		// 1.5 high.
		GameObject slot = Build.Make("RocketSlot", planetObjects, 4.5f, 0.5f, -3);
		slot.transform.localScale = Vector3.one * 0.5f;
		GameObject prefab = Model("Rocket");
		Engine.MakePrefab(prefab);
		Node node = NodeAt("Rocket", slot, Data("Rocket", NodeData.Symbol.Anomaly, NodeData.Symbol.Anomaly, null, prefab));
		// The clip loads from Resources at "Sounds/rocket".
		node.gameObject.AddComponent<AudioSource>().clip = Sound("rocket");
		RocketController rocket = node.gameObject.AddComponent<RocketController>();
		rocket.rocketUnlock = rocketUnlock;
		// The ship starts hidden inside the rocket's node, with a four-second animation.
		rocket.theShip = Hidden(Build.Make("Ship", node.gameObject));
		rocket.theShip.AddComponent<Animation>().length = 4;
		Build.Make("Flame", rocket.theShip).AddComponent<ParticleSystem>();
		// The countdown stands over the rocket, so it goes when the rocket goes.
		rocket.countDown = Hidden(Window(Build.Make("Countdown", node.gameObject, 0, 2, 0)));
		rocket.countDownLabel = Build.Label("CountdownLabel", rocket.countDown, string.Empty);
		// The hint hangs under Nodes rather than the rocket, so the slot's 0.5 scale does not
		// shrink it.
		rocket.TapMeObjects = new[] { TapMe("RocketTapMe", nodes, 4.5f, 1.5f, -3) };
	}
}
