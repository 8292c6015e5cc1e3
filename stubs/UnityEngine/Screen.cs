// Stand-in for Unity's Screen: its size in pixels, set by the host.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}
}
