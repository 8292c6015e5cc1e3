// Stand-in for Unity's Time: every clock runs on the frame times the host gives, so a run is
// repeatable.
namespace UnityEngine
{
	public static class Time
	{
		static double now, levelStart;

		public static float deltaTime { get; private set; }
		public static float time { get { return (float)now; } }
		public static float realtimeSinceStartup { get { return (float)now; } }
		public static float timeSinceLevelLoad { get { return (float)(now - levelStart); } }
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			deltaTime = dt;
			now += dt;
			frameCount++;
		}

		internal static void LevelLoaded() { levelStart = now; }

		internal static void Reset()
		{
			now = levelStart = 0;
			deltaTime = 0;
			frameCount = 0;
		}
	}
}
