using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ViewerTests
{
	// Explore mode with the whole map tracked and the planets shown.
	static Play Exploring(Play play)
	{
		play.Started().Do(Play.Explore);
		return play;
	}

	static string Screens(string screen) { return screen.Split('\n').First(l => l.StartsWith("screens: ")); }

	static string[] Icons(Play play)
	{
		return new[] { "IconAnomaly", "IconStar", "IconSatellite", "IconDwarfPlanet", "IconMoon" }.Where(n => play.Do("look " + n).Contains(n + ": shown")).ToArray();
	}

	[Fact]
	public void APlanetOpensInTheViewerWithItsTextsModelSoundsAndButtons()
	{
		Play play = new Play();
		// Nine bodies seen before: the rocket is unlocked.
		PlayerPrefs.SetInt("ObjectsViewed", 9);
		Exploring(play);
		string screen = play.Do("tap Rocket", "wait 1", "screen");
		// The tap starts the rocket's countdown, and opens no viewer.
		Assert.Contains("Countdown", Screens(screen));
		Assert.DoesNotContain("Viewer", Screens(screen));
		Assert.Equal(9, PlayerPrefs.GetInt("ObjectsViewed"));

		screen = play.Do("tap Earth", "wait 1", "screen");
		Assert.Contains("Viewer", Screens(screen));
		Assert.Contains("label: Earth\nlabel: Earth is our home", screen);
		// The first body opened after the planets' transition says its name too.
		Assert.Contains("earth-name", screen);
		Assert.Empty(Icons(play));
		Assert.Contains("EarthModel(Clone): shown", play.Do("look EarthModel(Clone)"));
		Assert.Equal(10, PlayerPrefs.GetInt("ObjectsViewed"));
		Assert.Contains("label: Mass / ", play.Do("tap StatsTab", "screen"));

		// The fun fact is read out and stopped by the audio button, which glows while it plays.
		screen = play.Do("tap FactsTab", "tap FunFactAudio", "screen", "look FunFactAudio");
		Assert.Contains("earth-ff", screen);
		Assert.Contains("colour RGBA(0.500, 0.750, 0.500", screen);
		Assert.DoesNotContain("earth-ff", play.Do("tap FunFactAudio", "screen"));

		Assert.DoesNotContain("rotation (0.0, 0.0, 0.0)", play.Do("drag StarMap 100 0", "look ModelPivot"));

		// Full screen: the text goes, the tips come, the model moves to the middle; back leaves it.
		screen = play.Do("tap FullScreenButton", "screen", "look ModelPivot");
		Assert.DoesNotContain("Earth is our home", screen);
		Assert.Contains("label: Back\n", screen);
		Assert.Contains("label: Drag to spin, pinch to zoom.", screen);
		Assert.Contains("ModelPivot: shown, position (0.00, 50.00", screen);
		screen = play.Do("tap ViewerBack", "screen");
		Assert.Contains("label: Close\n", screen);
		Assert.Contains("Earth is our home", screen);

		// The next body's name is read out after half a second; then its probe.
		screen = play.Do("tap NextButton", "wait 0.7", "screen");
		Assert.Contains("label: Mars\n", screen);
		Assert.Contains("mars-name", screen);
		Assert.Contains("label: Mars Rover\n", play.Do("tap ModelSwap", "wait 1", "screen"));
		Assert.Equal(12, PlayerPrefs.GetInt("ObjectsViewed"));
		Assert.Contains("ExploreUI", Screens(play.Do("tap ViewerBack", "wait 1", "screen")));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheSunsProbeIsAFilmThatStopsTheMusicWithASatelliteIconAndNoStatistics()
	{
		Play play = Exploring(new Play());
		play.Do("tap Sun", "wait 1");
		Assert.Equal(new[] { "IconStar" }, Icons(play));
		string screen = play.Do("tap ModelToggle", "wait 1", "tap StatsTab", "screen", "look StarMap");
		Assert.Equal(new[] { "IconSatellite" }, Icons(play));
		Assert.Contains("label: Solar Probe\nlabel: This probe flies", screen);
		Assert.DoesNotContain("Mass", screen);
		Assert.Contains("StarMap: hidden", screen);
		Assert.DoesNotContain("music", play.Do("wait 1", "screen"));
		Assert.DoesNotContain("Drag to spin", play.Do("tap FullScreenButton", "screen"));
	}

	[Fact]
	public void PinchingZoomsWithinLimitsThatFullScreenRaises()
	{
		Play play = Exploring(new Play());
		play.Do("tap Earth", "wait 1");
		Assert.Contains("scale (2.00, 2.00, 2.00)", play.Do("pinch 300 ModelPivot", "look ModelPivot"));
		Assert.Contains("scale (0.50, 0.50, 0.50)", play.Do("pinch -200 ModelPivot", "look ModelPivot"));
		play.Do("tap FullScreenButton");
		Assert.Contains("scale (1.00, 1.00, 1.00)", play.Do("pinch -200 InteractionTips", "look ModelPivot"));
		Assert.Contains("scale (3.00, 3.00, 3.00)", play.Do("pinch 300 InteractionTips", "look ModelPivot"));
	}

	[Fact]
	public void ADownloadedFunFactClipIsPlayedInsteadOfTheBundledOne()
	{
		Play play = new Play();
		// A ten-second clip where the downloads of the language lie; the bundled one lasts a second.
		byte[] wav = new byte[44];
		System.Text.Encoding.ASCII.GetBytes("RIFF    WAVEfmt ").CopyTo(wav, 0);
		BitConverter.GetBytes(16).CopyTo(wav, 16);
		BitConverter.GetBytes(8000).CopyTo(wav, 28);
		System.Text.Encoding.ASCII.GetBytes("data").CopyTo(wav, 36);
		BitConverter.GetBytes(80000).CopyTo(wav, 40);
		string path = LanguageAssetsDownloader.GetLocalAudioPath("earth-ff");
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllBytes(path, wav);
		Exploring(play).Do("tap Earth", "wait 1");
		Assert.Contains("earth-ff", play.Do("tap FunFactAudio", "wait 3", "screen"));
	}

	[Fact]
	public void TheMoonsFullScreenButtonOpensItsPhasesThatTurnWhenIdle()
	{
		Play play = Exploring(new Play());
		string screen = play.Do("tap Moon", "wait 1", "screen");
		Assert.Contains("label: Moon\nlabel: The Moon travels", screen);
		Assert.DoesNotContain("Tap FULL on the moon", screen);
		Assert.Equal(new[] { "IconMoon" }, Icons(play));

		screen = play.Do("tap FullScreenButton", "drag PhaseSlider 150 0", "wait 1", "screen", "look MoonLight");
		Assert.Contains("screens: Viewer, MoonPanel\n", screen);
		Assert.Contains("label: Last Quarter\n", screen);
		Assert.Contains("MoonLight: shown, position (0.00, 0.00, 0.00), rotation (0.0, 93.8, 0.0)", screen);
		// Five seconds idle, then a turn of 60 degrees a second.
		Assert.Contains("value 0.10", play.Do("wait 6", "look PhaseSlider"));
		Assert.Contains("screens: Viewer\n", play.Do("tap MoonPanelClose", "screen"));

		// The chain ends at the moon; back at the Earth, its next is offered again.
		Assert.Contains("PrevButton, ViewerBack", play.Do("screen"));
		screen = play.Do("tap PrevButton", "wait 1", "screen");
		Assert.Contains("label: Earth\n", screen);
		Assert.Contains("PrevButton, NextButton, ViewerBack", screen);
	}

	[Fact]
	public void GalleryFilmsAreCopiedOnceAndPlayWithTheLoadingScreen()
	{
		Play play = new Play();
		string videos = Path.Combine(Application.persistentDataPath, "Videos");
		Directory.CreateDirectory(videos);
		File.WriteAllText(Path.Combine(videos, "Earth.m4v"), "old copy");
		// Seeing the moon unlocks its film.
		Exploring(play).Do("tap Moon", "wait 1", "tap ViewerBack", "tap BackButton", "wait 1", "tap ExtrasButton", "wait 1.5");
		Assert.True(File.Exists(Path.Combine(videos, "SolarSystem.m4v")));
		Assert.Equal("old copy", File.ReadAllText(Path.Combine(videos, "Earth.m4v")));

		string screen = play.Do("tap SolarSystemFilm", "screen");
		Assert.Contains("label: Loading video...", screen);
		Assert.Contains("movie: file://" + videos + "/SolarSystem.m4v (CancelOnInput)", screen);
		Assert.DoesNotContain("Loading video", play.Do("wait 0.1", "screen"));
		Assert.Contains("movie: file://" + videos + "/Moon.m4v (Full)", play.Do("tap MoonFilm", "wait 0.1", "screen"));

		// Android reads the films through an address: one that can't be read leaves no copy, and
		// the next start copies it.
		play = new Play(o => o.android = true);
		Application.streamingAssetsPath = "file:///nowhere";
		play.Started().Do("tap ExtrasButton", "wait 1.5");
		videos = Path.Combine(Application.persistentDataPath, "Videos");
		Assert.False(File.Exists(Path.Combine(videos, "SolarSystem.m4v")));
		new Play(o => { o.android = true; o.dataFolder = play.options.dataFolder; }).Started().Do("tap ExtrasButton", "wait 1.5");
		Assert.True(File.Exists(Path.Combine(videos, "SolarSystem.m4v")));
	}
}
