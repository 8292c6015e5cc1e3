/*
 * Turns each typed line into simulated input and fixed engine steps, then writes what happened to
 * the writer given at construction. Run splits the line into words, echoes it and picks a case by
 * the first word. Gestures set fingers or keys through Input and then call Frames, which advances
 * the engine in equal 1/30 s steps, so every effect of a command lands before the next line is
 * read. Names are resolved by Find, and Point turns them into screen positions through View.
 * Expected mistakes become a one-line "error:" message, while any other exception leaves Run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Prime31;
using UnityEngine;
using Vuforia;

/// <summary>
/// Runs the typed commands: time passing, touches, tracking reports, keys, device settings, and
/// what a person would see. An unknown command or name prints a one-line error and the run goes on.
/// </summary>
public class Commands
{
	/// <summary>
	/// Each engine step takes this long, so "wait 1" runs 30 steps.
	/// </summary>
	public const float FrameTime = 1f / 30;

	readonly TextWriter output;

	public Commands(TextWriter output) { this.output = output; }

	public const string Help = "commands: wait S | tap NAME | press NAME | release | drag NAME DX DY | pinch DELTA [NAME] | track NAME found|lost | key KEY | network on|off | tilt X Y Z | screen | look NAME";

	public void Run(string line)
	{
		// A null separator array splits on any whitespace, and RemoveEmptyEntries drops the empty
		// words that runs of spaces would leave.
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with '#' are skipped without an echo.
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		output.WriteLine("> " + line.Trim());
		try
		{
			switch (w[0])
			{
			// The seconds are rounded to whole frames; "wait 0.1" runs 3 steps.
			case "wait": Frames(float.Parse(w[1])); break;
			// The finger stays down for one frame, then two frames pass after it lifts.
			case "tap":
				Touch(Point(w[1]));
				Frames(FrameTime);
				Touch();
				Frames(FrameTime * 2);
				break;
			// The finger stays down until a later "release" or another touch command replaces it.
			case "press":
				Touch(Point(w[1]));
				Frames(FrameTime);
				break;
			case "release":
				Touch();
				Frames(FrameTime);
				break;
			case "drag": Drag(Point(w[1]), new Vector2(float.Parse(w[2]), float.Parse(w[3]))); break;
			// Without a name the pinch centres on the middle of the screen.
			case "pinch": Pinch(float.Parse(w[1]), w.Length > 2 ? Point(w[2]) : new Vector2(Screen.width / 2f, Screen.height / 2f)); break;
			case "track": Track(w[1], w[2]); break;
			case "key":
				// The key name is matched ignoring case. An unknown name throws ArgumentException,
				// which the catch below reports.
				Input.SetKeys((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
				Frames(FrameTime);
				Input.SetKeys();
				Frames(FrameTime);
				break;
			case "network":
				// Only the word "off" turns the network off; any other word turns it on.
				Application.internetReachability = w[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
				break;
			case "tilt":
				// No frame is stepped, so scripts see the new attitude only on the next command
				// that advances time.
				Input.gyro.SetAttitude(Quaternion.Euler(float.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3])));
				break;
			case "screen": ShowScreen(); break;
			case "look": Look(w[1]); break;
			default: throw new HostError("unknown command '" + w[0] + "'; " + Help);
			}
		}
		catch (HostError e) { output.WriteLine("error: " + e.Message); }
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			// A missing word raises IndexOutOfRangeException and a bad number raises
			// FormatException; both end here with the help text.
			output.WriteLine("error: can't read '" + line.Trim() + "'; " + Help);
		}
	}

	/// <summary>
	/// Marks mistakes in a command, so Run can tell them from failures inside the game's scripts,
	/// which pass through.
	/// </summary>
	class HostError : Exception
	{
		public HostError(string message) : base(message) { }
	}

	static void Frames(float seconds)
	{
		// Zero or negative times still run one frame.
		int n = Math.Max(1, (int)Math.Round(seconds / FrameTime));
		for (int i = 0; i < n; i++) Engine.Step(FrameTime);
	}

	static void Touch(params Vector2[] fingers) { Input.SetTouches(fingers); }

	static void Drag(Vector2 from, Vector2 by)
	{
		// The press lasts one frame, then ten frames each move a tenth further; "drag X 100 0"
		// visits x offsets 10, 20, …, 100 before lifting.
		Touch(from);
		Frames(FrameTime);
		for (int i = 1; i <= 10; i++)
		{
			Touch(from + by * (i / 10f));
			Frames(FrameTime);
		}
		Touch();
		Frames(FrameTime);
	}

	// Two fingers about the point, 200 pixels apart (more for a larger pinch-in), drawn apart (or
	// together) by delta.
	static void Pinch(float delta, Vector2 at)
	{
		// For delta -100 or more, each finger starts 100 from the point. For delta -300, start is
		// 200 and the last half-gap is 200 - 150 = 50, so a large pinch-in ends with the fingers
		// 100 apart.
		float start = Math.Max(100, 50 - delta / 2);
		// Eleven frames run, the first at the starting spread.
		for (int i = 0; i <= 10; i++)
		{
			float half = start + delta / 2 * i / 10f;
			Touch(at - new Vector2(half, 0), at + new Vector2(half, 0));
			Frames(FrameTime);
		}
		Touch();
		Frames(FrameTime);
	}

	static void Track(string name, string state)
	{
		// Hidden pieces can be tracked too, since the lookup does not require an active object.
		TrackableBehaviour piece = Find(name, false).GetComponent<TrackableBehaviour>();
		if (piece == null) throw new HostError("'" + name + "' is no map piece");
		if (state != "found" && state != "lost") throw new HostError("track NAME found|lost");
		piece.SetStatus(state == "found" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
		Frames(FrameTime);
	}

	/// <summary>
	/// An object by name: an active one first, then one that can be tapped.
	/// </summary>
	static GameObject Find(string name, bool activeOnly)
	{
		// Objects are filtered by exact name. Active ones sort first, then tappable ones, and the
		// first of the result is taken.
		GameObject found = Engine.SceneObjects().Where(o => o.name == name && (o.activeInHierarchy || !activeOnly))
			.OrderByDescending(o => o.activeInHierarchy).ThenByDescending(o => View.CanTap(o)).FirstOrDefault();
		if (found == null) throw new HostError("nothing named '" + name + "'" + (activeOnly ? " is shown" : string.Empty));
		return found;
	}

	static Vector2 Point(string name)
	{
		// Only an active object can be touched, and it must have a camera that draws it.
		GameObject go = Find(name, true);
		Camera cam = View.CameraFor(go);
		if (cam == null) throw new HostError("'" + name + "' is not on the screen");
		return cam.WorldToScreenPoint(View.Center(go));
	}

	/// <summary>
	/// The open screens and windows, the labels shown, the names that can be tapped, the
	/// sounds playing, and what a stand-in shows.
	/// </summary>
	void ShowScreen()
	{
		List<GameObject> shown = Engine.SceneObjects().Where(o => o.activeInHierarchy).ToList();
		// Lists only the windows that View.Shown accepts, in the order Scenes.windows holds them.
		output.WriteLine("screens: " + string.Join(", ", Scenes.windows.Where(View.Shown).Select(o => o.name)));
		// A label and its shadow read as one.
		foreach (string text in shown.SelectMany(o => o.GetComponents<UILabel>()).Where(l => View.Shown(l.gameObject) && l.text.Length > 0).Select(l => View.Plain(l.text)).Distinct())
			output.WriteLine("label: " + text);
		// The same name is listed once even if several shown objects carry it.
		output.WriteLine("tap: " + string.Join(", ", shown.Where(View.CanTap).Select(o => o.name).Distinct()));
		// Lists a name for each clip that Playing reports for each audio source on a shown object.
		output.WriteLine("sounds: " + string.Join(", ", shown.SelectMany(o => o.GetComponents<AudioSource>()).SelectMany(a => a.Playing()).Select(c => c.name)));
		// The movie and web page lines appear only once a movie or a page has been opened.
		if (Handheld.lastMovie != null) output.WriteLine("movie: " + Handheld.lastMovie + " (" + Handheld.lastControlMode + ")");
		if (EtceteraAndroid.lastUrl != null) output.WriteLine("web page: " + EtceteraAndroid.lastUrl);
	}

	void Look(string name)
	{
		// Hidden objects can be inspected; the line says "hidden" for them.
		GameObject go = Find(name, false);
		Transform t = go.transform;
		string line = name + ": " + (View.Shown(go) ? "shown" : "hidden") + ", position " + t.localPosition.ToString("F2")
			+ ", rotation " + t.localEulerAngles.ToString("F1") + ", scale " + t.localScale.ToString("F2");
		UIWidget widget = go.GetComponent<UIWidget>();
		Renderer renderer = go.GetComponent<Renderer>();
		// A UI widget's colour is reported in preference to a renderer's material colour.
		if (widget != null) line += ", colour " + widget.color;
		else if (renderer != null) line += ", colour " + renderer.sharedMaterial.color;
		UILabel label = go.GetComponent<UILabel>();
		if (label != null) line += ", text \"" + View.Plain(label.text) + "\"";
		UITexture texture = go.GetComponent<UITexture>();
		if (texture != null && texture.mainTexture != null) line += ", picture " + texture.mainTexture.name;
		UISlider slider = go.GetComponent<UISlider>();
		if (slider != null) line += ", value " + slider.sliderValue.ToString("F2");
		output.WriteLine(line);
	}
}
