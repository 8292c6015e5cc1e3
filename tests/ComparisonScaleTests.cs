/*
 * Drives the app through a scripted Play session and checks the text output for the planet
 * comparison mode, the true-scale toggle and the alignment game. Do runs commands such as tap,
 * wait, drag, track, look and screen and returns their output as text. Scale mode stays locked
 * until the ObjectsViewed preference reaches three, either by viewing three bodies (viewThree) or
 * by setting the preference before exploring. The first body tapped fills the left window and the
 * second the right. The centre then reads each body against the other as diameter, mass, year, day
 * and gravity ratios.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ComparisonScaleTests
{
	// Three planets viewed: scale mode unlocks.
	static readonly string[] viewThree = { "tap Earth", "wait 1", "tap ViewerBack", "wait 1", "tap Mars", "wait 1", "tap ViewerBack", "wait 1", "tap Venus", "wait 1", "tap UnlockDismiss", "tap ViewerBack", "wait 1" };

	/// <summary>
	/// LeftCompare carries the left body measured against the right, and RightCompare the reverse,
	/// so every ratio shows up as a reciprocal pair.
	/// </summary>
	static string Centre(Play play) { return play.Do("look LeftCompare", "look RightCompare"); }

	[Fact]
	public void ComparingEarthWithMarsThenTheSunWithJupiter()
	{
		Play play = new Play().Started();
		play.Do(Play.Explore);
		// Before the unlock, the tab only opens the ScaleLocked notice over ExploreUI, and
		// dismissing that notice starts no comparison.
		Assert.Contains("screens: ExploreUI, ScaleLocked\n", play.Do("tap ScaleTab", "wait 1", "screen"));
		Assert.DoesNotContain("Tap a planet to compare", play.Do("tap ScaleLockedOk", "screen"));
		play.Do(viewThree);
		string screen = play.Do("tap ScaleTab", "wait 4", "screen");
		Assert.Contains("label: None\nlabel: Tap a planet to compare\n", screen);
		// Bodies are tapped by the name index-Name, from 0-Sun to 9-Pluto.
		Assert.Contains("tap: 0-Sun, 1-Mercury, 2-Venus, 3-Earth, 4-Mars, 5-Jupiter, 6-Saturn, 7-Uranus, 8-Neptune, 9-Pluto,", screen);
		screen = play.Do("tap 3-Earth", "tap 4-Mars", "screen", "look EarthMark", "look MarsMark");
		Assert.Contains("label: Earth\nlabel: 12,756 km  / 5.9722 x 10²⁴ kg  /  365.25 Days /  24 Hours /  9.8 m/s²\nlabel: Mars\n", screen);
		// The two lines are reciprocal field by field: Mars is 0.53246 of Earth across, and
		// 1/0.53246 ≈ 1.878, which shows as 1.9 because ratios above one keep a single decimal.
		Assert.Contains("label: x 1.9 / x 9.3 / x 0.53166 / x 0.97166 / x 2.6\nlabel: x 0.53246 / x 0.10745 / x 1.9 / x 1.0 / x 0.37755\n", screen);
		// The two marks sit 500 units apart on one row and differ in colour.
		Assert.Contains("EarthMark: shown, position (-750.00, 1800.00, 0.00), rotation (0.0, 0.0, 0.0), scale (1.00, 1.00, 1.00), colour RGBA(1.000, 0.500, 0.000, 1.000)", screen);
		Assert.Contains("MarsMark: shown, position (-250.00, 1800.00, 0.00), rotation (0.0, 0.0, 0.0), scale (1.00, 1.00, 1.00), colour RGBA(1.000, 0.000, 1.000, 1.000)", screen);
		// Earth tapped again clears the left window and the centre; tapping the window brings it back.
		screen = play.Do("tap 3-Earth", "screen", "look CenterWindow");
		Assert.Contains("label: None\nlabel: Tap a planet to compare\nlabel: Mars\n", screen);
		// With one window empty there is nothing to compare, so the centre is hidden.
		Assert.Contains("CenterWindow: hidden", screen);
		Assert.Contains("label: Earth\n", play.Do("tap LeftWindow", "screen"));
		Assert.Contains("CenterWindow: shown", play.Do("look CenterWindow"));
		// Once both windows have been tapped, the Sun and Jupiter are compared. The Sun is 9.7
		// Jupiters across and 1048 Jupiter masses, and its missing year and day read n/a.
		play.Do("tap LeftWindow", "tap RightWindow", "tap 0-Sun", "tap 5-Jupiter");
		Assert.Contains("text \"x 9.7 / x 1048 / x n/a / x n/a / x 11.9\"", Centre(play));
		// Jupiter, now chosen, loses its tap-me hint, while the unchosen Saturn keeps its own.
		Assert.Contains("JupiterTapMe: hidden", play.Do("look JupiterTapMe"));
		Assert.Contains("SaturnTapMe: shown", play.Do("look SaturnTapMe"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void RatiosReadBothWaysInFiveBands()
	{
		Play play = new Play().Started();
		// Setting the count to three before exploring unlocks scale mode without any viewing; the
		// unlock notice then waits to be dismissed.
		PlayerPrefs.SetInt("ObjectsViewed", 3);
		play.Do(Play.Explore);
		play.Do("wait 1", "tap UnlockDismiss", "tap ScaleTab", "wait 4", "tap 0-Sun", "tap 9-Pluto");
		// Above a million, above one, above 1/100,000, and below; exactly one is in the fourth band.
		string centre = Centre(play);
		// Sun over Pluto is 582.0, above one and so given one decimal, and its mass ratio reads >1
		// million. Read the other way, 1/582.0 ≈ 0.00172 keeps five decimals, while the reverse
		// mass ratio falls below 1/100,000.
		Assert.Contains("LeftCompare: shown, position (-300.00, 0.00, 0.00), rotation (0.0, 0.0, 0.0), scale (1.00, 1.00, 1.00), colour RGBA(1.000, 1.000, 1.000, 1.000), text \"x 582.0 / x >1 million / x n/a / x n/a / x 456.7\"", centre);
		Assert.Contains("text \"x 0.00172 / x < 1/100,000 / x n/a / x n/a / x 0.00219\"", centre);
		play.Do("tap 0-Sun", "tap 9-Pluto", "tap 1-Mercury", "tap 4-Mars");
		centre = Centre(play);
		// In Mercury against Mars, the day ratio 171.0 has one decimal and its inverse 0.00585 has
		// five.
		Assert.Contains("text \"x 0.71835 / x 0.51442 / x 0.12809 / x 171.0 / x 1.00000\"", centre);
		Assert.Contains("text \"x 1.4 / x 1.9 / x 7.8 / x 0.00585 / x 1.00000\"", centre);
		// Above a thousand; Neptune's own diameter, not Uranus's.
		play.Do("tap 1-Mercury", "tap 4-Mars", "tap 8-Neptune", "tap 9-Pluto");
		// Picks the screen line holding 1.0241 and checks that its first field is 49,528 km.
		Assert.StartsWith("label: 49,528 km  /", play.Do("screen").Split('\n').First(l => l.Contains("1.0241")));
		centre = Centre(play);
		// Above a thousand the ratio drops its decimals: 7824. The reverse, 0.00013, still clears
		// 1/100,000.
		Assert.Contains("text \"x 20.7 / x 7824 / x 0.66013 / x 0.10502 / x 18.3\"", centre);
		Assert.Contains("text \"x 0.04826 / x 0.00013 / x 1.5 / x 9.5 / x 0.05455\"", centre);
	}

	[Fact]
	public void TrueScaleTogglesOnceUnlockedAndTellsWhyNot()
	{
		Play play = new Play().Started();
		play.Do(Play.Explore);
		string screen = play.Do("tap TrueScaleButton", "wait 1", "screen");
		// While locked, the button opens ScaleHelper with the reason instead of switching.
		Assert.Contains("screens: ExploreUI, ScaleHelper\n", screen);
		Assert.Contains("label: Scale Mode isn't unlocked yet! /  / Press \"EXTRA\" to see what other unlockables there are.\n", screen);
		// Any tap hides the helper.
		Assert.Contains("screens: ExploreUI\n", play.Do("tap PlanetsTab", "wait 1", "screen"));
		play.Do(viewThree);
		// Once unlocked, the button turns green and the slots move and grow to true size. The Sun
		// at 10.91 against Earth's 0.10 is about 109 Earths across, and Jupiter at 1.12 is about
		// 11.
		string look = play.Do("tap TrueScaleButton", "wait 1", "look TrueScaleButton", "look SunSlot", "look EarthSlot", "look JupiterSlot", "look DarkCircles");
		Assert.Contains("colour RGBA(0.000, 1.000, 0.000, 1.000)", look);
		Assert.Contains("SunSlot: shown, position (-9.36, 1.00, 3.86), rotation (0.0, 0.0, 0.0), scale (10.91, 10.91, 10.91)", look);
		Assert.Contains("EarthSlot: shown, position (-1.50, 0.15, 0.00), rotation (0.0, 0.0, 0.0), scale (0.10, 0.10, 0.10)", look);
		Assert.Contains("JupiterSlot: shown, position (0.50, 0.66, 0.00), rotation (0.0, 0.0, 0.0), scale (1.12, 1.12, 1.12)", look);
		Assert.Contains("DarkCircles: shown", look);
		// A second tap restores the white button, the even row at height 1 and Earth's display
		// scale of 0.50, and it hides the dark circles.
		look = play.Do("tap TrueScaleButton", "wait 1", "look TrueScaleButton", "look SunSlot", "look EarthSlot", "look DarkCircles");
		Assert.Contains("colour RGBA(1.000, 1.000, 1.000, 1.000)", look);
		Assert.Contains("SunSlot: shown, position (-4.50, 1.00, 0.00), rotation (0.0, 0.0, 0.0), scale (1.00, 1.00, 1.00)", look);
		Assert.Contains("EarthSlot: shown, position (-1.50, 1.00, 0.00), rotation (0.0, 0.0, 0.0), scale (0.50, 0.50, 0.50)", look);
		Assert.Contains("DarkCircles: hidden", look);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ScaleButtonGivesTheFirstReasonItCannotSwitch()
	{
		Play play = new Play().Started();
		GameObject button = Play.Get("TrueScaleButton");
		play.Do("tap ExploreButton", "tap ExploreTutorialOk", "tap MoonsChartButton");
		// The reasons are in the order the button checks them. Each round removes the reason
		// before it, so the next one shows.
		string[] reasons = { "Scale Mode isn't unlocked yet!", "Touch after bringing the map into view first!", "The planets need to be in view first!" };
		// Locked and untracked; unlocked and untracked; unlocked and tracked without planets.
		for (int i = 0; i < 3; i++)
		{
			// Three objects viewed lifts the lock for the second round.
			if (i == 1) PlayerPrefs.SetInt("ObjectsViewed", 3);
			// Tracking the map and dismissing the check that follows leaves only the planets out
			// of view for the third round.
			if (i == 2) play.Do("track Map_Full found", "tap AuthCheckOk");
			// The click reaches the button as a message, not as a tap.
			button.SendMessage("OnClick");
			Assert.Contains("label: " + reasons[i], play.Do("wait 1", "screen"));
		}
		// None of the three refusals switched the planets out of their original scale.
		Assert.True(Play.Get<PlanetScalar>("PlanetObjects").isOrig);
	}

	[Fact]
	public void AlignmentGamePlayedToItsEnd()
	{
		Play play = new Play().Started();
		play.Do("tap AlignButton", "wait 1");
		// There is one Align object per body in Scenes.bodies, and their local positions before
		// the start are the places they must return to.
		string[] names = Scenes.bodies.Select(b => "Align" + b).ToArray();
		Vector3[] home = names.Select(n => Play.Get(n).transform.localPosition).ToArray();
		// Starting moves every body off its place, so no check shows.
		play.Do("tap AlignGo", "wait 1");
		// Counts the active objects named check in the scene, which is one per body in place.
		System.Func<int> inPlace = () => Engine.SceneObjects().Count(o => o.name == "check" && o.activeInHierarchy);
		Assert.Equal(0, inPlace());
		Assert.DoesNotContain("label: START", play.Do("screen"));
		string screen = null;
		for (int i = 0, moves = 0; i < 10; i++)
		{
			// Turns the gap in UI units into a drag in pixels, with 800 units spanning the screen
			// height. At 768 pixels, a 100-unit gap becomes a 96-pixel drag.
			Vector3 by = (home[i] - Play.Get(names[i]).transform.localPosition) * Screen.height / 800f;
			// Bodies already within a pixel of home are skipped.
			if (by.magnitude < 1) continue;
			screen = play.Do("drag " + names[i] + " " + by.x + " " + by.y, "screen");
			if (++moves == 1)
			{
				// A new best pops; a planet in place shows its check and stays put.
				Assert.Contains("sounds: music, pop\n", screen);
				Assert.True(Play.Get(names[i]).transform.Find("check").gameObject.activeSelf);
				// A body in place ignores a later 100-pixel drag and stays exactly at home.
				play.Do("wait 1", "drag " + names[i] + " 100 0", "wait 1");
				Assert.Equal(home[i], Play.Get(names[i]).transform.localPosition);
			}
			play.Do("wait 1");
		}
		// With all ten placed, the last drag's screen carries the cheer and the finishing time in
		// minutes and seconds.
		Assert.Equal(10, inPlace());
		Assert.Contains("sounds: music, cheer\n", screen);
		Assert.Matches("label: All lined up!\nlabel: \\d+:\\d\\d\n", screen);
		// Later taps neither cheer again nor change the time.
		string time = Play.Get<UILabel>("AlignTime").text;
		Assert.DoesNotContain("cheer", play.Do("wait 5", "tap AlignEndLabel", "screen"));
		Assert.Equal(time, Play.Get<UILabel>("AlignTime").text);
		Assert.Empty(Engine.errors);
	}
}
