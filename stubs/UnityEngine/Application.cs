// Stand-in for Unity's Application: paths, platform and network state, set by the host
// (defaults: a desktop with the network reachable), and level loading.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "solar-persistent");
		public static string temporaryCachePath = Path.Combine(Path.GetTempPath(), "solar-cache");
		public static string dataPath = AppContext.BaseDirectory;
		public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static bool isPlaying { get { return true; } }

		public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadLevelAsync(name); }
	}
}
