/*
 * Covers the app's start and the console program around it. It checks the preloader's bar filling
 * frame by frame until the main scene loads, and input lines fed through Program.Main, where the
 * end of input quits and saves. It also checks that unknown names and commands print an error
 * without stopping the run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartUpTests
{
	[Fact]
	public void PreloaderFillsItsBarThenTheMainMenuShows()
	{
		Play play = new Play();
		Assert.Equal("Preloader", Engine.loadedScene);
		UISlider bar = Play.Get<UISlider>("LoadingBar");
		List<float> filled = new List<float>();
		// The loop runs at most 30 frames and stops once the main scene loads; only frames still
		// on the preloader are recorded.
		for (int i = 0; i < 30 && Engine.loadedScene == "Preloader"; i++)
		{
			Engine.Step(Commands.FrameTime);
			if (Engine.loadedScene == "Preloader") filled.Add(bar.sliderValue);
		}
		Assert.Equal("Main", Engine.loadedScene);
		// The first frame only sees the datasets restored; the bar fills after that.
		Assert.Equal(0, filled[0]);
		Assert.True(filled[filled.Count - 1] > 0.5f);
		// Sorting the recorded values leaves them unchanged only if the bar never moves back.
		Assert.Equal(filled.OrderBy(v => v), filled);
		string screen = play.Do("wait 1", "screen");
		Assert.Contains("screens: MainMenu\n", screen);
		Assert.Contains("ExploreButton, QuizButton", screen);
		Assert.Contains("sounds: music", screen);
	}

	// Program.Main reading the lines as its input; what it printed.
	static string Run(string dataFolder, params string[] lines)
	{
		// Console input and output are swapped for the run and restored in finally, so a failed
		// assertion does not leave later tests reading the fake input.
		TextReader input = Console.In;
		TextWriter output = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetIn(new StringReader(string.Join("\n", lines)));
		Console.SetOut(printed);
		try
		{
			// Program.Main returns 0 once the input lines run out.
			Assert.Equal(0, Program.Main(new[] { "--data", dataFolder }));
		}
		finally
		{
			Console.SetIn(input);
			Console.SetOut(output);
		}
		return printed.ToString();
	}

	[Fact]
	public void TheEndOfTheInputQuitsTheAppSoASecondStartKeepsTheTenTapUnlock()
	{
		string dataFolder = new Play().options.dataFolder;
		Run(dataFolder, new[] { "wait 2", "tap ExtrasButton", "wait 1.2" }.Concat(Enumerable.Repeat("tap ExtrasTitle", 10)).ToArray());
		// Another process: nothing of the first run is left in memory.
		new Play();
		// The 999 count comes from the ten taps of the first run, so quitting at the end of its
		// input saved the prefs to the shared data folder.
		Assert.Contains("label: ObjectsViewed\nlabel: 999\n", Run(dataFolder, "wait 2", "tap ExtrasButton", "wait 1.2", "screen"));
	}

	[Fact]
	public void UnknownNamesAndCommandsPrintAnErrorAndTheRunGoesOn()
	{
		Play play = new Play().Started();
		// Each command is echoed after '> ' before its result or error.
		Assert.StartsWith("> tap Nowhere\nerror: nothing named 'Nowhere' is shown", play.Do("tap Nowhere"));
		Assert.Contains("error: unknown command 'fly'", play.Do("fly away"));
		Assert.Contains("screens: ExploreUI", play.Do("tap ExploreButton", "wait 1", "screen"));
	}
}
