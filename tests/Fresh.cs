using System.IO;
using UnityEngine;
using Xunit;

// The scripts keep static state, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start for a test: no objects, the clock at zero, English, and empty PlayerPrefs in a
/// folder of the test's own.
/// </summary>
static class Fresh
{
	public static void Start()
	{
		string folder = Path.Combine(Path.GetTempPath(), "solar-tests", Path.GetRandomFileName());
		Application.persistentDataPath = Path.Combine(folder, "persistent");
		Application.temporaryCachePath = Path.Combine(folder, "cache");
		Engine.Reset();
		LanguageAssets.currentLanguage = "English";
		MainController.isTrackingDemo = false;
	}
}
