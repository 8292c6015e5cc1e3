/*
 * Plays scripted sessions through Play for the app's extras and reads positions, rotations, scales
 * and colours from the look output. The extras are the rocket, which counts down and launches once
 * ObjectsViewed reaches nine, the launch assembly and its show/hide toggle, and the astronaut
 * head, unlocked by four right answers in QNACorrect. They also include the music, camera and link
 * buttons, the pulse and editor helpers, and a layout that follows the screen size. Helpers pull
 * the tappable names or the last looked line out of the text Do returns. Other helpers set a
 * preference before Started, or run the timed countdown checks so several tests share them.
 */
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;

public class EffectsAndExtrasTests
{
	/// <summary>
	/// Takes the first screen line starting with "tap: ", cuts off those five characters and splits
	/// at each comma and space. A screen without that line throws.
	/// </summary>
	static string[] Tappable(string screen)
	{
		return screen.Split('\n').First(l => l.StartsWith("tap: ")).Substring(5).Split(", ");
	}

	/// <summary>
	/// The trailing newline is trimmed so the last line is the final look, not an empty string.
	/// </summary>
	static string Last(string output)
	{
		return output.TrimEnd('\n').Split('\n').Last();
	}

	// The rocket unlocks at nine objects viewed.
	static Play RocketUnlocked()
	{
		Play play = new Play();
		// The count is set before Started, so exploring begins with the rocket already unlocked.
		PlayerPrefs.SetInt("ObjectsViewed", 9);
		play.Started().Do(Play.Explore);
		return play;
	}

	// Taps the rocket: "!!!", then 3, 2 and 1 a second apart, then the countdown goes and the ship
	// shows. Gives back the screen at the tap.
	static string CountsDownAndLaunches(Play play)
	{
		// Takes screens at the tap, 0.6 s later, and one and two seconds after that; they should
		// read !!!, 3, 2 and 1.
		string[] count = { play.Do("tap Rocket", "screen"), play.Do("wait 0.6", "screen"), play.Do("wait 1", "screen"), play.Do("wait 1", "screen") };
		Assert.Contains("label: !!!\n", count[0]);
		Assert.Contains("label: 3\n", count[1]);
		Assert.Contains("label: 2\n", count[2]);
		Assert.Contains("label: 1\n", count[3]);
		// One more second and the countdown screen is gone and the ship shows.
		Assert.DoesNotContain("Countdown", play.Do("wait 1", "screen"));
		Assert.Contains("Ship: shown", play.Do("look Ship"));
		// Returns the tap's screen so callers can check what opened and sounded with it.
		return count[0];
	}

	[Fact]
	public void TheRocketCountsDownOnlyOnceUnlockedThenLaunchesAndHidesItsShip()
	{
		Play play = new Play().Started();
		play.Do(Play.Explore);
		// Below nine views, the rocket is not in the tap list.
		Assert.DoesNotContain("Rocket", Tappable(play.Do("screen")));
		PlayerPrefs.SetInt("ObjectsViewed", 9);
		// The raised count takes effect while exploring: a tenth of a second later, tapping the
		// rocket counts down.
		play.Do("wait 0.1");
		string tapped = CountsDownAndLaunches(play);
		Assert.Contains("screens: Countdown, ExploreUI\n", tapped);
		Assert.Contains("sounds: rocket", tapped);
		// The flame particles play along with the countdown.
		Assert.True(Play.Get<ParticleSystem>("Flame").isPlaying);
		// Fourteen seconds after the launch, the ship is hidden and inactive again.
		Assert.Contains("Ship: hidden", play.Do("wait 14", "look Ship"));
		Assert.False(Play.Get("Ship").activeSelf);
	}

	[Fact]
	public void LeavingExploreModeCancelsTheCountdownAndANewTapLaunchesAgain()
	{
		Play play = RocketUnlocked();
		// Leaving one second into the countdown drops it, and the menu shows no count and plays no
		// rocket sound.
		string menu = play.Do("tap Rocket", "wait 1", "tap BackButton", "wait 1", "screen");
		Assert.Contains("screens: MainMenu\n", menu);
		Assert.DoesNotContain("label: 3", menu);
		Assert.DoesNotContain("rocket", menu);
		// Back at the planets, a new tap counts down again and launches.
		play.Do("tap ExploreButton", "tap ExploreTutorialOk", "tap MoonsChartButton", "tap StartTapMe", "wait 4");
		CountsDownAndLaunches(play);
		play.Do("tap BackButton", "wait 1");
		// The quiz's map mode is not explore: the rocket puts its countdown away and turns off. With
		// the default seed the quiz's first question is a planet's, so the rocket is shown and runs.
		play.Do("tap QuizButton", "wait 1");
		Assert.False(Play.Get("Countdown").activeSelf);
		Assert.False(Play.Get<Collider>("Rocket").enabled);
	}

	[Fact]
	public void TheLaunchButtonFliesTheAssemblyOutAndBackAndTheToggleShowsOrHidesIt()
	{
		Play play = RocketUnlocked();
		// The toggle label starts at HIDE while the button is shown.
		Assert.Contains("text \"HIDE\"", play.Do("look LaunchToggleLabel"));
		// One second after the tap, the button has left the tap list, the rocket sounds, and
		// ChartPlane0 is at (-9, 0, 9.18) with the assembly out.
		string open = play.Do("tap LaunchButton", "wait 1", "screen", "look ChartPlane0", "look LaunchAssembly");
		Assert.DoesNotContain("LaunchButton", Tappable(open));
		Assert.Contains("sounds: music, rocket", open);
		Assert.Contains("ChartPlane0: shown, position (-9.00, 0.00, 9.18)", open);
		Assert.Contains("LaunchAssembly: shown, position (4.50, 4.", open);
		// Out for three seconds, the chart closed for nine, then back.
		Assert.Contains("position (-3.00, 0.00, 2.29)", play.Do("wait 7", "look ChartPlane0"));
		Assert.Contains("position (-9.00, 0.00, 9.18)", play.Do("wait 7.5", "look ChartPlane0"));
		string back = play.Do("wait 4", "screen", "look ChartPlane0");
		Assert.Contains("LaunchButton", Tappable(back));
		Assert.Contains("position (-3.00, 0.00, 2.29)", back);
		Assert.False(Play.Get("LaunchAssembly").activeSelf);
		// The toggle hides the button, and its label then reads SHOW; tapping again shows the
		// button.
		string hidden = play.Do("tap LaunchToggle", "screen", "look LaunchToggleLabel");
		Assert.DoesNotContain("LaunchButton", Tappable(hidden));
		Assert.Contains("text \"SHOW\"", hidden);
		Assert.Contains("LaunchButton", Tappable(play.Do("tap LaunchToggle", "screen")));
	}

	// The astronaut shows at four right answers.
	static Play HeadShown()
	{
		Play play = new Play();
		// Four right answers unlock the astronaut, and tapping it opens the head screen.
		PlayerPrefs.SetInt("QNACorrect", 4);
		play.Started().Do(Play.Explore);
		play.Do("tap Astronaut", "wait 1");
		return play;
	}

	[Fact]
	public void TheAstronautHeadMovesSpinsScalesAndOpensItsVisor()
	{
		Play play = HeadShown();
		Assert.Contains("screens: ExploreUI, AstronautHead\n", play.Do("screen"));
		// 800 UI units over 768 pixels: a drag of 96 pixels moves the head 100 units.
		Assert.Contains("position (100.00, 50.00, 0.00), rotation (0.0, 180.0, 0.0), scale (200.00", play.Do("drag AstronautHeadModel 96 48", "look AstronautHeadModel"));
		// Dragging the HUD turns the head 0.9° per pixel in the opposite direction, so -60 pixels
		// take it from 180° to 234°.
		Assert.Contains("234.0, 0.0), scale", play.Do("drag AstronautHeadHud -60 0", "look AstronautHeadModel"));
		// A pinch scales the head by 0.05 per pixel, so 400 pixels take it from 200 to 220.
		Assert.Contains("scale (220.00, 220.00, 220.00)", play.Do("pinch 400", "look AstronautHeadModel"));
		// The visor swings to 270° on x and back to 0° on the next tap, each within 1.5 s.
		Assert.Contains("rotation (270.0, 0.0, 0.0)", play.Do("tap AstronautHeadVisorButton", "wait 1.5", "look AstronautHeadVisor"));
		Assert.Contains("rotation (0.0, 0.0, 0.0)", play.Do("tap AstronautHeadVisorButton", "wait 1.5", "look AstronautHeadVisor"));
		// The head's cull plane keeps touches off the map: a drag that starts over a planet turns or
		// moves the head and opens no viewer.
		string head = play.Do("look AstronautHeadModel");
		string screen = play.Do("screen");
		// Earth is missing from the tap list while the head shows.
		Assert.DoesNotContain("Earth", screen.Substring(screen.IndexOf("tap: ")));
		screen = play.Do("drag Earth 100 0", "wait 1", "screen");
		Assert.Contains("screens: ExploreUI, AstronautHead\n", screen);
		Assert.NotEqual(head, play.Do("look AstronautHeadModel"));
		Assert.Contains("screens: ExploreUI\n", play.Do("tap AstronautHeadClose", "screen"));
	}

	[Fact]
	public void TheHeadTurnsFrom90To270AndScalesFrom50To500()
	{
		Play play = HeadShown();
		// Starting from 180°, -300 pixels would give 450°, which is held at 270°; +600 pixels
		// would then give -270°, held at 90°.
		Assert.Contains("270.0, 0.0), scale", play.Do("drag AstronautHeadHud -300 0", "look AstronautHeadModel"));
		Assert.Contains(" 90.0, 0.0), scale", play.Do("drag AstronautHeadHud 600 0", "look AstronautHeadModel"));
		// A pinch of -190 pixels shrinks it by 9.5.
		for (int i = 0; i < 16; i++) play.Do("pinch -190");
		Assert.Contains("scale (50.00, 50.00, 50.00)", play.Do("look AstronautHeadModel"));
		// 10,000 pixels would add 500, but the scale stops at 500.
		Assert.Contains("scale (500.00, 500.00, 500.00)", play.Do("pinch 10000", "look AstronautHeadModel"));
	}

	[Fact]
	public void TheMusicMutesAndReturnsTheCameraFlipsAndTheLinkOpens()
	{
		Play play = new Play().Started();
		string muted = play.Do("tap MusicButton", "wait 1", "screen", "look MusicOn");
		// Muted, no sound plays and MusicOn is hidden; a second tap brings both back.
		Assert.Contains("sounds: \n", muted);
		Assert.Contains("MusicOn: hidden", muted);
		string playing = play.Do("tap MusicButton", "wait 1", "screen", "look MusicOn");
		Assert.Contains("sounds: music\n", playing);
		Assert.Contains("MusicOn: shown", playing);
		// The link button opens the page at its own url.
		Assert.Contains("web page: " + Play.Get<InlineURLOnClick>("LinkButton").url + "\n", play.Do("tap LinkButton", "screen"));

		play.Do(Play.Explore.Take(6).ToArray());
		// Each tap flips the camera, and the highlight shows while the front camera is on.
		Assert.Contains("CameraHighlight: shown", play.Do("tap CameraButton", "look CameraHighlight"));
		Assert.Equal(CameraDevice.CameraDirection.CAMERA_FRONT, CameraDevice.Instance.GetCameraDirection());
		Assert.Contains("CameraHighlight: hidden", play.Do("tap CameraButton", "look CameraHighlight"));
		Assert.Equal(CameraDevice.CameraDirection.CAMERA_BACK, CameraDevice.Instance.GetCameraDirection());
		// Back on the rear camera when the button goes away.
		play.Do("tap CameraButton", "tap BackButton");
		Assert.Equal(CameraDevice.CameraDirection.CAMERA_BACK, CameraDevice.Instance.GetCameraDirection());
		// A direction change needs CameraDevice stopped, deinitialized, initialized and started,
		// in that order, so it only runs again if the whole sequence went through.
		Assert.True(CameraDevice.Instance.isRunning);
	}

	[Fact]
	public void EffectsRunAndThePulseStopsWhenTappedAndTheEditorHelpersActWhenSet()
	{
		Play play = new Play().Started();
		// On the menu the explore button pulses, so its look line differs half a second apart.
		Assert.NotEqual(Last(play.Do("look ExploreButton")), Last(play.Do("wait 0.5", "look ExploreButton")));
		play.Do(Play.Explore);
		// The tap-me's material draws at render queue 3100.
		Assert.Equal(3100, Play.Get<Renderer>("StartTapMe").sharedMaterial.renderQueue);
		// Once the explore button has been tapped, its pulse has stopped: it rests at scale 1 and
		// white, and half a second later it is unchanged.
		string still = Last(play.Do("tap BackButton", "wait 1", "look ExploreButton"));
		Assert.Contains("scale (1.00, 1.00, 1.00), colour RGBA(1.000, 1.000, 1.000, 1.000)", still);
		Assert.Equal(still, Last(play.Do("wait 0.5", "look ExploreButton")));

		// With makeCircle set, the next frame evens the ring's scale to its x value of 2 and puts
		// the hidden marker at (5, -1.25).
		Play.Get<MakeCircle>("Ring").makeCircle = true;
		Play.Get("Ring").transform.localScale = new Vector3(2, 1, 3);
		string ring = play.Do("wait 0.1", "look RingMarker1", "look Ring");
		Assert.Contains("RingMarker1: hidden, position (5.00, -1.25, ", ring);
		Assert.Contains("scale (2.00, 2.00, 2.00)", ring);
	}

	[Theory]
	[InlineData(1024, 768, 1066, "-341.33", 824, 426.67f, "-213.33")]
	[InlineData(1600, 900, 1422, "-455.11", 1400, 568.89f, "-284.44")]
	public void TheLayoutFollowsTheScreenSize(int width, int height, int stars, string alignX, int lineWidth, float clip, string pivotX)
	{
		Play play = new Play(o => { o.width = width; o.height = height; }).Started();
		// With 800 UI units spanning the height, the UI is 800 × 1024 / 768 ≈ 1066.67 units wide
		// (1422.22 at 1600 × 900). The stars texture takes that width, truncated.
		Assert.Equal(stars, Play.Get<UITexture>("Stars").width);
		// The Sun's slot sits at -0.32 of the UI width: -0.32 × 1066.67 = -341.33.
		Assert.Contains("AlignSun: shown, position (" + alignX + ", 120.00", play.Do("tap AlignButton", "look AlignSun"));
		play.Do("tap AlignClose", "tap QuizButton", "wait 1", "tap QuizBack");
		Assert.Equal(lineWidth, Play.Get<UILabel>("Question").lineWidth);
		play.Do(Play.Explore);
		// The model pivot sits at -0.2 of the width (-213.33), and the text panel's clip range is
		// 0.4 of it (426.67).
		Assert.Contains("ModelPivot: shown, position (" + pivotX + ", 0.00", play.Do("tap Earth", "wait 1", "look ModelPivot"));
		Assert.Equal(clip, Play.Get<UIPanel>("TextPanel").clipRange.z, 2);
		// The viewer's Escape closes it.
		Assert.Contains("screens: ExploreUI\n", play.Do("key Escape", "wait 1", "screen"));
	}
}
