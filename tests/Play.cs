using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scripts keep static state, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the app for one test, through the host's own scenes and commands, with
/// PlayerPrefs and downloads in a folder of the test's own.
/// </summary>
class Play
{
	readonly StringWriter output = new StringWriter();
	readonly Commands commands;
	public readonly Program.Options options = new Program.Options();

	public Play(Action<Program.Options> device = null)
	{
		options.dataFolder = Path.Combine(Path.GetTempPath(), "solar-tests", Path.GetRandomFileName());
		if (device != null) device(options);
		// What a new process starts with.
		RestoreDatasets.isDone = false;
		LanguageAssets.currentLanguage = "English";
		MainController.isTrackingDemo = false;
		ChartModeObject.currentChartType = ChartModeObject.ChartType.WithMoons;
		PlacematTrackerBehaviour.usingPlacemat = false;
		((Queue<string>)typeof(QuestionList).GetField("recentlyAsked", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		ChartImageSwapper.RefreshChartImage();
		UnityEngine.Debug.output = TextWriter.Null;
		Program.Boot(options);
		commands = new Commands(output);
	}

	/// <summary>
	/// Runs the commands and gives back what they printed.
	/// </summary>
	public string Do(params string[] lines)
	{
		int start = output.GetStringBuilder().Length;
		foreach (string line in lines) commands.Run(line);
		return output.ToString().Substring(start);
	}

	/// <summary>
	/// From the main menu into explore mode, on the whole map with the planets shown.
	/// </summary>
	public static readonly string[] Explore = { "tap ExploreButton", "track Map_Full found", "wait 1", "tap AuthCheckOk", "tap ExploreTutorialOk", "tap MoonsChartButton", "tap StartTapMe", "wait 4" };

	/// <summary>
	/// Through the preloader to the main menu.
	/// </summary>
	public Play Started()
	{
		Do("wait 2");
		return this;
	}

	public static GameObject Get(string name) { return Engine.SceneObjects().First(o => o.name == name); }
	public static T Get<T>(string name) { return Get(name).GetComponent<T>(); }
}
