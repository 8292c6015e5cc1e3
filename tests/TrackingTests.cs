using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackingTests
{
	static string[] Names(System.Collections.Generic.List<GameObject> list) { return list.Select(o => o.name).ToArray(); }

	[Fact]
	public void FoundPiecesBringTheUiInAndTheLayoutFollowsTheWholeMap()
	{
		// Three objects viewed before: the scale view is open.
		Play play = new Play();
		PlayerPrefs.SetInt("ObjectsViewed", 3);
		play.Started().Do("tap ExploreButton", "wait 1", "tap ExploreTutorialOk", "tap MoonsChartButton");
		Assert.Contains("LeftButtons: hidden, position (-1066.00", play.Do("look LeftButtons"));
		string screen = play.Do("track Map_Full found", "wait 1", "screen");
		Assert.Contains("screens: AuthCheck, ExploreUI\n", screen);
		Assert.Contains("label: " + LanguageAssets.GetText("taplearnmore") + "\n", screen);
		Assert.Contains("LeftButtons: shown, position (-533.00", play.Do("look LeftButtons"));
		Assert.Contains("colour RGBA(1.000, 1.000, 1.000, 0.000)", play.Do("look ChartShade"));

		// Planets by the aim point grow to the most; those 30 units off keep their size.
		play.Do("tap AuthCheckOk", "tap StartTapMe", "wait 4");
		Assert.Contains("scale (1.50, 1.50, 1.50)", play.Do("look Jupiter"));
		Assert.Contains("scale (1.00, 1.00, 1.00)", play.Do("look Earth"));

		// Each find shows the device check again; the VR screen never shows.
		Assert.Contains("screens: AuthCheck, ExploreUI\n", play.Do("track Map_Left found", "screen"));
		Assert.Contains("screens: AuthCheck, ExploreUI\n", play.Do("tap AuthCheckOk", "track Map_Right found", "screen"));
		Assert.Equal(0, PlayerPrefs.GetInt("isVRUnlocked"));

		// The camera sees the pieces tilted: the layout takes the whole map's tilt.
		Play.Get("Map_Left").transform.rotation = Quaternion.Euler(15, 0, 0);
		Play.Get("Map_Full").transform.rotation = Quaternion.Euler(5, 0, 0);
		Assert.Contains("Nodes: shown, position (0.00, -45.00, 255.00), rotation (5.0, 0.0, 0.0)", play.Do("wait 4", "look Nodes"));

		// The placemat carries the scale view while it is tracked.
		play.Do("tap AuthCheckOk", "tap ScaleTab", "wait 3", "track Placemat found", "wait 0.5");
		Assert.True(PlacematTrackerBehaviour.usingPlacemat);
		Assert.Equal(Play.Get("PlacematAnchor").transform.position, Play.Get("ScalarContent").transform.position);
		play.Do("track Placemat lost", "wait 0.5");
		Assert.Equal(Play.Get("ScalarAnchor").transform.position, Play.Get("ScalarContent").transform.position);

		// Every piece lost: the UI slides out, the chart fades in, the layout goes home.
		play.Do("track Map_Full lost", "track Map_Left lost", "track Map_Right lost", "wait 1");
		Assert.Contains("LeftButtons: hidden, position (-1066.00", play.Do("look LeftButtons"));
		Assert.Contains("HintBar: hidden, position (0.00, -600.00", play.Do("look HintBar"));
		Assert.Contains("colour RGBA(1.000, 1.000, 1.000, 0.500)", play.Do("look ChartShade"));
		Assert.Contains("rotation (0.0, 0.0, 0.0)", play.Do("look Nodes"));
		Assert.Contains("BoxCoverScene: hidden", play.Do("track BoxCover found", "look BoxCoverScene"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AmongSeveralPiecesTheMiddleAngleIsChosenEveryThreeSeconds()
	{
		Play play = new Play().Started();
		play.Do("tap ExploreButton", "wait 1", "track Map_Right found", "track Map_Left found", "track BoxCover found");
		// Tilted 20, -10 and 0 degrees from the layout's start.
		Play.Get("Map_Right").transform.rotation = Quaternion.Euler(20, 0, 0);
		Play.Get("Map_Left").transform.rotation = Quaternion.Euler(-10, 0, 0);
		// The first found leads until the first choice; then, of 0, 30 and 20 degrees off the
		// layout, the box's cover; then, of 20, 10 and 0, Map_Left.
		Assert.Contains("rotation (20.0, 0.0, 0.0)", play.Do("wait 2", "look Nodes"));
		Assert.Contains("rotation (0.0, 0.0, 0.0)", play.Do("wait 2.5", "look Nodes"));
		Assert.Contains("rotation (350.0, 0.0, 0.0)", play.Do("wait 3", "look Nodes"));
	}

	[Fact]
	public void PiecesFoundUnderTheMenuWaitAndLostOnesAreDropped()
	{
		Play play = new Play().Started();
		play.Do("track Map_Left found", "track Map_Right found", "track Map_Right lost");
		Assert.Empty(MainController.knownTrackers);
		Assert.Equal(new[] { "Map_Left" }, Names(MainController.queuedTrackers));
		Assert.Contains("LeftButtons: shown", play.Do("tap AuthCheckOk", "tap ExploreButton", "wait 1", "look LeftButtons"));
		Assert.Equal(new[] { "Map_Left" }, Names(MainController.knownTrackers));
		Assert.Empty(MainController.queuedTrackers);
		// Back to the menu: the tracked piece waits again.
		Assert.Contains("screens: MainMenu\n", play.Do("tap ExploreTutorialOk", "tap MoonsChartButton", "tap BackButton", "wait 1", "screen"));
		Assert.Equal(new[] { "Map_Left" }, Names(MainController.queuedTrackers));
		// The help screen holds pieces back too.
		play.Do("tap HelpButton", "track Map_Full found");
		Assert.Equal(new[] { "Map_Left", "Map_Full" }, Names(MainController.queuedTrackers));
	}

	[Fact]
	public void ExploreModeShowsItsTutorialsThePlanetsAndTheTabs()
	{
		// A scene loaded before this one leaves its explore-only and quiz-only objects destroyed.
		new Play().Started().Do("tap ExploreButton", "wait 1");
		Play play = new Play().Started();
		string screen = play.Do("track Map_Full found", "tap AuthCheckOk", "tap ExploreButton", "wait 1", "screen");
		Assert.Contains("screens: ExploreUI, ChooseChart, ExploreTutorial\n", screen);
		Assert.Contains("tap: StartTapMe, PlanetsTab", screen);
		play.Do("tap HowItWorksCheckbox", "tap NoTipButton", "tap ExploreTutorialOk", "tap ClassicChartButton");
		Assert.Equal(1, PlayerPrefs.GetInt("hideHowItWorksTutorial"));
		Assert.Equal(1, PlayerPrefs.GetInt("showTip"));
		Assert.Contains("ClassicChart: shown", play.Do("look ClassicChart"));

		// The start hint opens the chart planes, brings the planets and closes them again.
		play.Do("tap StartTapMe", "wait 0.5");
		Assert.True(Play.Get("ChartPlane0").transform.localPosition.x < -4);
		screen = play.Do("wait 3.5", "screen");
		Assert.Contains("tap: Sun, Mercury, Venus, Earth,", screen);
		Assert.Contains("label: MAP TYPE\n", screen);
		Assert.Contains("position (-3.00, 0.00, 2.29)", play.Do("look ChartPlane0"));
		Assert.Contains("colour RGBA(0.000, 1.000, 0.000, 1.000)", play.Do("look PlanetsTab"));
		Assert.DoesNotContain("scale (1.00, 1.00, 1.00)", play.Do("look ProbesTab"));

		Assert.Contains("colour RGBA(0.500, 0.500, 0.500, 1.000)", play.Do("tap ProbesTab", "wait 0.5", "look ProbesTab"));
		screen = play.Do("wait 4", "screen");
		Assert.Contains("tap: SolarProbe, Mariner,", screen);
		Assert.Contains("colour RGBA(0.000, 1.000, 0.000, 1.000)", play.Do("look ProbesTab"));

		// 15 seconds after a viewer closes, the tap-me hints come back.
		Assert.Contains("SunTapMe: hidden", play.Do("tap Voyager", "wait 1", "tap ViewerBack", "wait 14", "look SunTapMe"));
		Assert.Contains("SunTapMe: shown", play.Do("wait 2", "look SunTapMe"));

		Assert.Contains("label: Quiz\n", play.Do("tap BackButton", "wait 1", "tap QuizButton", "wait 1", "screen"));
		Assert.False(Play.Get("ExploreOnly").activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void LockedTabsShowHelpersAndTheSolarViewCountsAYearAnOrbit()
	{
		Play play = new Play().Started();
		play.Do(Play.Explore);
		Assert.DoesNotContain("Astronaut", play.Do("screen"));
		Assert.Contains("screens: ExploreUI, ScaleLocked\n", play.Do("tap ScaleTab", "wait 1", "screen"));
		Assert.Contains("screens: ExploreUI, SolarLocked\n", play.Do("tap ScaleLockedOk", "tap SolarTab", "wait 1", "screen"));
		Assert.Contains("colour RGBA(0.500, 0.500, 0.500, 1.000)", play.Do("look SolarTab"));

		// Four right answers: the solar view opens, and the astronaut stands on the map.
		PlayerPrefs.SetInt("QNACorrect", 4);
		Assert.Contains("screens: ExploreUI, AstronautHead\n", play.Do("tap SolarLockedOk", "tap Astronaut", "wait 1", "screen"));
		// The chart planes open, the planets go, then the solar system grows.
		play.Do("tap AstronautHeadClose", "tap SolarTab", "wait 2.5");
		Assert.InRange(Play.Get("SolarSystemObjects").transform.localScale.x, 0.1f, 0.9f);
		play.Do("wait 1");
		Transform earth = Play.Get("SolarEarth").transform;
		UILabel date = Play.Get<UILabel>("SolarDate");
		Vector3 from = earth.localPosition;
		DateTime start = DateTime.ParseExact(date.text, "yyyy MM dd", CultureInfo.InvariantCulture);
		Assert.Contains("label: " + date.text + "\n", play.Do("screen"));
		// Half of Earth's orbit in 5 seconds, the whole of it and a year in 10.
		play.Do("wait 5");
		Assert.InRange(Vector3.Distance(earth.localPosition, new Vector3(-from.x, from.y, -from.z)), 0, 0.01f);
		play.Do("wait 5");
		Assert.InRange(Vector3.Distance(earth.localPosition, from), 0, 0.01f);
		Assert.InRange((DateTime.ParseExact(date.text, "yyyy MM dd", CultureInfo.InvariantCulture) - start).TotalDays, 365, 366);
		Assert.False(Play.Get<Collider>("Calendar").enabled);
	}
}
