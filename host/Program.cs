using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does the part of the engine and the phone. It builds the scenes in code, loads the
/// preloader, and runs the commands read from standard input, one a line.
/// </summary>
public static class Program
{
	public class Options
	{
		public int width = 1024, height = 768;
		public bool gyroscope, android, offline;
		public int seed = 1;
		public string dataFolder = Path.Combine(Path.GetTempPath(), "solar-host");
	}

	public const string Usage = "usage: dotnet run --project host [-- --screen WxH] [--gyro] [--android] [--offline] [--seed N] [--data DIR]";

	public static int Main(string[] args)
	{
		Options options = new Options();
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
			case "--screen":
				string[] size = args[++i].Split('x');
				options.width = int.Parse(size[0]);
				options.height = int.Parse(size[1]);
				break;
			case "--gyro": options.gyroscope = true; break;
			case "--android": options.android = true; break;
			case "--offline": options.offline = true; break;
			case "--seed": options.seed = int.Parse(args[++i]); break;
			case "--data": options.dataFolder = args[++i]; break;
			default:
				Console.Error.WriteLine(Usage);
				return 2;
			}
		}
		Boot(options);
		Commands commands = new Commands(Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null) commands.Run(line);
		// The end of the input is the app quitting, as the engine's quit, which writes PlayerPrefs.
		Engine.Reset();
		return 0;
	}

	/// <summary>
	/// A fresh start: the device as the options say, the scenes registered and the preloader
	/// loaded. PlayerPrefs and downloads lie in the data folder.
	/// </summary>
	public static void Boot(Options options)
	{
		Application.persistentDataPath = Path.Combine(options.dataFolder, "persistent");
		Application.temporaryCachePath = Path.Combine(options.dataFolder, "cache");
		Engine.Reset();
		Screen.width = options.width;
		Screen.height = options.height;
		SystemInfo.supportsGyroscope = options.gyroscope;
		Application.platform = options.android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		// Android reads its streaming assets, which lie in the package, through an address.
		string streaming = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		Application.streamingAssetsPath = options.android ? "file://" + streaming : streaming;
		Application.internetReachability = options.offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
		UnityEngine.Random.InitState(options.seed);
		Scenes.Register();
		Engine.LoadScene("Preloader");
	}
}
