// Stand-in for Unity's SystemInfo: the device's facts, set by the host (default: a desktop
// without a gyroscope).
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static bool supportsGyroscope;
		public static string deviceModel = "Desktop";
		public static DeviceType deviceType = DeviceType.Desktop;
		public static int graphicsMemorySize = 512;
		public static int systemMemorySize = 4096;
	}
}
