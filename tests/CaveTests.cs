using UnityEngine;
using Xunit;

public class CaveTests
{
	[Fact]
	public void CaveTurnsOpensTwoNodesAndComesBackThenExits()
	{
		Play play = new Play().Started();
		Assert.Contains("screens: CaveUI, CaveTutorial\n", play.Do("tap CaveButton", "wait 1", "screen"));
		// The arrows turn the view 30° a second: a quarter turn brings Earth ahead.
		string screen = play.Do("tap CaveTutorialOk", "press RightArrow", "wait 3", "release", "screen");
		Assert.Contains("CaveEarth", screen);
		Assert.DoesNotContain("CaveSun", screen);
		// A cave node zooms and fades into the viewer; its return button fades back to the cave.
		Assert.Contains("colour RGBA(0.000, 0.000, 0.000, 0.500)", play.Do("tap CaveEarth", "wait 0.5", "look CaveFade"));
		screen = play.Do("wait 2.5", "screen");
		Assert.Contains("screens: Viewer\n", screen);
		Assert.Contains("label: Earth\n", screen);
		Assert.Same(Play.Get("CaveMode"), Play.Get<UIButtonMessage>("ViewerBack").target);
		screen = play.Do("tap ViewerBack", "wait 3", "screen");
		Assert.Contains("screens: CaveUI\n", screen);
		Assert.DoesNotContain("Tap a glowing body!", screen);
		Assert.Contains("colour RGBA(0.000, 0.000, 0.000, 0.000)", play.Do("look CaveFade"));
		Assert.Same(Play.Get("MainController"), Play.Get<UIButtonMessage>("ViewerBack").target);
		// The tap-me hints come back 15 s after the return.
		Assert.Contains("label: Tap a glowing body!", play.Do("wait 15", "screen"));

		// Back to the Sun for a second node.
		Assert.Contains("CaveSun", play.Do("press LeftArrow", "wait 3", "release", "screen"));
		Assert.Contains("label: Sun\n", play.Do("tap CaveSun", "wait 3", "screen"));
		Assert.Contains("screens: CaveUI\n", play.Do("tap ViewerBack", "wait 3", "screen"));
		Assert.Equal(2, PlayerPrefs.GetInt("ObjectsViewed"));

		// The labels checkbox shows the bodies' names; the slider sets the sphere's transparency.
		Assert.DoesNotContain("label: Sun\n", play.Do("screen"));
		Assert.Contains("label: Sun\n", play.Do("tap LabelsCheckbox", "screen"));
		Assert.Contains("colour RGBA(1.000, 1.000, 1.000, 0.500)", play.Do("tap SphereSlider", "look CaveSphere"));

		// The d-pad turns the inner camera while it is dragged.
		play.Do("drag DPad 200 0");
		Assert.InRange(Play.Get("CaveCamera").transform.localEulerAngles.y, 5f, 45f);

		Assert.Contains("screens: MainMenu\n", play.Do("tap CaveExit", "wait 1", "screen"));
		Assert.False(Play.Get<Camera>("CaveCamera").enabled);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void MovePromptShowsAfterTenStillSecondsOutOfTheTutorialAndTurningHidesIt()
	{
		Play play = new Play().Started();
		const string prompt = "label: Look around! Turn with the arrows.";
		Assert.DoesNotContain(prompt, play.Do("tap CaveButton", "wait 15", "screen"));
		Assert.DoesNotContain(prompt, play.Do("tap CaveTutorialOk", "wait 9", "screen"));
		Assert.Contains(prompt, play.Do("wait 2", "screen"));
		Assert.DoesNotContain(prompt, play.Do("press LeftArrow", "wait 0.5", "release", "screen"));
		Assert.DoesNotContain(prompt, play.Do("wait 9", "screen"));
		Assert.Contains(prompt, play.Do("wait 2", "screen"));
	}

	[Fact]
	public void FirstTapAfterEnteringIsIgnored()
	{
		Play play = new Play().Started();
		// In the host the menu's tap is itself that first tap. Sent here without a tap, and with
		// the tutorial put away, only the ignored tap stands between the user and the Sun.
		Play.Get("CaveMode").SendMessage("EnterCaveMode");
		Play.Get("CaveTutorial").SetActive(false);
		Assert.Contains("screens: CaveUI\n", play.Do("tap CaveSun", "wait 3", "screen"));
		Assert.Contains("screens: Viewer\n", play.Do("tap CaveSun", "wait 3", "screen"));
	}

	[Fact]
	public void GyroControllerIsChosenByPlatform()
	{
		// Android: GyroController through the sensor; the first reading is ahead, tilting turns.
		Play play = new Play(o => { o.gyroscope = true; o.android = true; }).Started();
		play.Do("tap CaveButton", "tap CaveTutorialOk", "tilt 0 20 0", "wait 1");
		Assert.True(Play.Get<GyroController>("CaveCamera").enabled);
		Assert.False(Play.Get<GyroControllah>("CaveCamera").enabled);
		Assert.Contains("CaveSun", play.Do("screen"));
		Assert.Contains("CaveEarth", play.Do("tilt 0 110 0", "wait 1", "screen"));
		// The d-pad takes over and offers the gyro button, which hands control back.
		Assert.Contains("label: GYRO", play.Do("drag DPad 200 0", "screen"));
		Assert.False(Play.Get<GyroController>("CaveCamera").enabled);
		Assert.Contains("CaveEarth", play.Do("tap GyroButton", "wait 1", "screen"));
		Assert.True(Play.Get<GyroController>("CaveCamera").enabled);

		// Elsewhere with a gyroscope: GyroControllah, sent ResetOrientation on entering; a device
		// held still holds the view still.
		play = new Play(o => o.gyroscope = true).Started();
		play.Do("tap CaveButton", "tilt 0 20 0", "wait 1");
		string still = play.Do("look CaveCamera");
		Assert.Contains(still, play.Do("wait 1", "look CaveCamera"));
		Assert.True(Play.Get<GyroControllah>("CaveCamera").enabled);
		Assert.False(Play.Get<GyroController>("CaveCamera").enabled);
		Assert.Empty(Engine.errors);

		// No gyroscope: the arrows and d-pad only, no gyro button.
		play = new Play().Started();
		play.Do("tap CaveButton", "tap CaveTutorialOk");
		Assert.False(Play.Get<GyroController>("CaveCamera").enabled || Play.Get<GyroControllah>("CaveCamera").enabled);
		Assert.DoesNotContain("label: GYRO", play.Do("drag DPad 200 0", "screen"));
	}
}
