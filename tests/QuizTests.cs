/*
 * Drives the quiz through the command host. It covers a wrong and then a right answer, loose
 * answer matching, wrong nodes being moved aside and put back, and the unlock counts and popups
 * that viewing bodies and answering questions raise. It also covers the Extras menu and the video
 * locks that survive a restart. Each test builds a Play, steps it with timed waits, and reads back
 * the printed screen or reads PlayerPrefs and scene objects directly.
 */
using UnityEngine;
using Xunit;

public class QuizTests
{
	// Into the quiz with the map found. With the default seed the first question asks for the
	// space station, a probe question.
	static Play Quiz()
	{
		// Started waits out the preloader, so the taps that follow reach the main menu.
		Play play = new Play().Started();
		// The map is found before the tracking check is dismissed; after the tutorial closes, a
		// second lets the first question arrive.
		play.Do("tap QuizButton", "track Map_Full found", "tap AuthCheckOk", "tap QuizTutorialOk", "wait 1");
		return play;
	}

	[Fact]
	public void QuizAsksThenShowsTryAgainAndCorrectAndCountsThem()
	{
		Play play = Quiz();
		string screen = play.Do("screen");
		Assert.Contains("screens: QuizUI\n", screen);
		Assert.Contains("label: What space station orbits the Earth almost 16 times a day?\nlabel: Touch the right answer on the map\n", screen);
		Assert.Contains("tap: SolarProbe, Mariner, Magellan, ISS,", screen);
		// This question shows no audio button.
		Assert.Contains("QuestionAudio: hidden", play.Do("look QuestionAudio"));

		// Mariner is a wrong answer here; 1.5 seconds lets the Try again dialog and its sound
		// appear.
		screen = play.Do("tap Mariner", "wait 1.5", "screen");
		Assert.Contains("screens: QuizUI, TryAgainDialog\n", screen);
		Assert.Contains("label: Try again : Mariner 10...", screen);
		Assert.Contains("sounds: music, tryagain", screen);
		// The wrong node shrank away and is parked out of sight; the dialog slides out.
		screen = play.Do("wait 1", "screen");
		Assert.Contains("screens: QuizUI\n", screen);
		Assert.DoesNotContain("Mariner,", screen);
		Assert.Equal("WrongAnswers", Play.Get("Mariner").transform.parent.name);

		screen = play.Do("tap ISS", "wait 1", "screen");
		Assert.Contains("screens: QuizUI, CorrectDialog\n", screen);
		Assert.Contains("label: Correct : International Space Station!", screen);
		Assert.Contains("sounds: music, correct", screen);
		Assert.Equal(1, PlayerPrefs.GetInt("QNACorrect"));
		// One wrong tap and one right one make two guesses but only one correct answer.
		Assert.Equal(2, PlayerPrefs.GetInt("TotalGuesses"));

		screen = play.Do("tap NextQuestion", "wait 2", "screen");
		Assert.Contains("screens: QuizUI\n", screen);
		Assert.Contains("label: This planet has 13 moons, and one year is equivalent to 248 Earth Years.\nlabel: Touch the right answer on the map\n", screen);
		Assert.Contains("tap: Sun, Mercury,", screen);
		// The next question returns the parked wrong node to its own slot.
		Assert.Equal("MarinerSlot", Play.Get("Mariner").transform.parent.name);
		Assert.Equal(2, PlayerPrefs.GetInt("TotalQA"));
		// The asked record keeps the indices of both questions, in the order asked, joined by '|'.
		Assert.Equal("39|25", PlayerPrefs.GetString("AllQuestionsAsked"));

		Assert.Contains("screens: MainMenu\n", play.Do("tap QuizBack", "wait 1", "screen"));

		// Back while a wrong answer still shrinks puts it back in its place.
		play.Do("tap QuizButton", "tap QuizTutorialOk", "wait 1", "tap Mercury", "wait 0.3");
		// At 0.3 seconds Mercury is still shrinking inside its own container and is not yet
		// parked.
		Assert.Equal("Mercury_BNContainer", Play.Get("Mercury").transform.parent.name);
		// Back is pressed mid-shrink, before Mercury reaches the parked list.
		Play.Get("QuizBack").SendMessage("OnClick");
		play.Do("wait 2");
		Assert.Equal("MercurySlot", Play.Get("Mercury").transform.parent.name);
	}

	[Fact]
	public void AnswersMatchWithoutCaseOrSpacesProbesAnswerForTheirPlanetAndDemoCountsNothing()
	{
		Play play = Quiz();
		MainController main = MainController.instance;
		// The space station's question is answered by Earth's slot among the probes.
		Assert.Equal("EARTH", main.QNAAnswer);
		Assert.True(main.ProbeObjects.activeSelf);
		// Mixed case and stray spaces still match EARTH, so the comparison ignores both.
		main.QNAAnswer = " e ArT h";
		Assert.Contains("screens: QuizUI, CorrectDialog\n", play.Do("tap ISS", "wait 1", "screen"));

		// With the demo flag set before the next question, the tap on Sun adds nothing: the totals
		// stay at the one guess and one correct answer from before.
		MainController.isTrackingDemo = true;
		play.Do("tap NextQuestion", "wait 2", "tap Sun", "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("TotalGuesses"));
		Assert.Equal(1, PlayerPrefs.GetInt("QNACorrect"));
		Assert.Equal("SunSlot", Play.Get("Sun").transform.parent.name);
	}

	[Fact]
	public void ViewsUnlockScaleModeWithAPopupAndTheExtrasShowItTenTapsUnlockAll()
	{
		Play play = new Play().Started();
		play.Do(Play.Explore);
		// Three different bodies viewed meet scale mode's requirement of three, so the popup comes
		// up over the viewer after the third.
		string screen = play.Do("tap Earth", "tap ViewerBack", "tap Mars", "tap ViewerBack", "tap Venus", "wait 1.2", "screen");
		Assert.Contains("screens: UnlockPopup, Viewer\n", screen);
		Assert.Contains("label: Scale Mode\nlabel: Scale Mode is unlocked! Now you can compare the sizes of the planets.\n", screen);
		Assert.Contains("UnlockPopup: hidden", play.Do("tap UnlockDismiss", "wait 1.2", "look UnlockPopup"));

		screen = play.Do("tap ViewerBack", "tap BackButton", "tap ExtrasButton", "wait 1.2", "screen");
		Assert.Contains("screens: Extras, MainMenu\n", screen);
		Assert.Contains("label: ObjectsViewed\nlabel: 3\n", screen);
		Assert.Contains("label: UniqueQA\nlabel: 0 / 60\n", screen);
		Assert.Contains("text \"Unlocked!\"", play.Do("look ScalarUnlockCount"));
		Assert.Contains("ScalarUnlockLock: hidden", play.Do("look ScalarUnlockLock"));
		// The helmet unlock needs six views, so three views show 3 / 6 and a bar at 0.50.
		Assert.Contains("text \"3 / 6\"", play.Do("look CosmoUnlockCount"));
		Assert.Contains("value 0.50", play.Do("look CosmoUnlockBar"));

		// Ten taps on the Extras title unlock everything and close nothing.
		for (int i = 0; i < 10; i++) play.Do("tap ExtrasTitle");
		// The menu slides away, then back in with its unlockables refreshed.
		Assert.DoesNotContain("-1200.00", play.Do("tap ExtrasClose", "wait 0.5", "look Extras"));
		play.Do("wait 1", "tap ExtrasButton", "wait 1.2");
		foreach (string unlock in new[] { "Scalar", "Cosmo", "Rocket", "Solar", "Astro" })
		{
			Assert.Contains("text \"Unlocked!\"", play.Do("look " + unlock + "UnlockCount"));
			Assert.Contains("hidden", play.Do("look " + unlock + "UnlockLock"));
		}
	}

	[Fact]
	public void VideoLocksVanishWhenTheirKeyIsViewedOrTheLockTappedAndStayGoneAfterARestart()
	{
		Play play = new Play().Started();
		// Before the moon is viewed, its film is still locked.
		Assert.Contains("MoonFilmLock", play.Do("tap ExtrasButton", "wait 1.2", "screen"));
		// The moon's model holds the key to the moon film.
		play.Do("tap ExtrasClose", "wait 1.2");
		play.Do(Play.Explore);
		play.Do("tap Moon", "wait 1", "tap ViewerBack", "wait 1", "tap BackButton");
		string screen = play.Do("tap ExtrasButton", "wait 1.2", "screen");
		Assert.DoesNotContain("MoonFilmLock", screen);
		Assert.Contains("EarthFilmLock,", screen);
		// Tapping a lock removes it at once, with no wait.
		Assert.DoesNotContain("EarthFilmLock,", play.Do("tap EarthFilmLock", "screen"));
		// A new Play on the same data folder acts as a restart that keeps the saved PlayerPrefs.
		play = new Play(o => o.dataFolder = play.options.dataFolder).Started();
		screen = play.Do("tap ExtrasButton", "wait 1.2", "screen");
		Assert.DoesNotContain("EarthFilmLock", screen);
		Assert.DoesNotContain("MoonFilmLock", screen);
	}

	[Fact]
	public void UnlocksCountBelowAtAndPastMaxAndPopUpOnlyOnTheThreshold()
	{
		Play play = new Play().Started();
		play.Do("tap ExtrasButton", "wait 1.2");
		ExtrasMenu extras = Play.Get<ExtrasMenu>("Extras");
		string[] shown = { "text \"2 / 3\"", "text \"Unlocked!\"", "text \"Unlocked!\"" };
		// Views below, at and above scale mode's three: 2 shows 2 / 3 with a 0.67 bar and the
		// lock; 3 and 4 both show Unlocked!, a full bar and no lock, so the count never shows past
		// its maximum.
		for (int views = 2; views <= 4; views++)
		{
			PlayerPrefs.SetInt("ObjectsViewed", views);
			extras.UpdateStats();
			Assert.Contains(shown[views - 2], play.Do("look ScalarUnlockCount"));
			Assert.Contains(views < 3 ? "value 0.67" : "value 1.00", play.Do("look ScalarUnlockBar"));
			Assert.Contains(views < 3 ? "shown" : "hidden", play.Do("look ScalarUnlockLock"));
		}

		// Two right answers reach the solar system; five jump past the helmet's four.
		MainController.instance.QNACorrect = 2;
		Assert.Contains("label: Solar System\n", play.Do("wait 1.2", "screen"));
		play.Do("tap UnlockDismiss", "wait 1.2");
		MainController.instance.QNACorrect = 5;
		// A count that skips past a threshold raises no popup.
		Assert.DoesNotContain("UnlockPopup", play.Do("wait 1.2", "screen"));
		PlayerPrefs.SetInt("ObjectsViewed", 6);
		// Views that land exactly on six do raise the helmet's popup.
		Assert.Contains("label: Cosmonaut Helmet\n", play.Do("wait 1.2", "screen"));
		play.Do("tap UnlockDismiss", "wait 1.2");

		// The VR popup comes from a direct call, not from any count.
		UnlockPopup.ShowVRModePopup();
		string screen = play.Do("wait 1.2", "screen");
		Assert.Contains("screens: Extras, UnlockPopup, MainMenu\n", screen);
		Assert.Contains("label: VR MODE\nlabel: Visit Virtual Reality Mode from the main menu\n", screen);
	}
}
