// Stand-in for Unity's Handheld: a phone's full-screen movie player. It records what it would
// play, which the host shows.
namespace UnityEngine
{
	public static class Handheld
	{
		public static string lastMovie;
		public static FullScreenMovieControlMode lastControlMode;

		static Handheld() { Engine.resetting += () => lastMovie = null; }

		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			lastMovie = path;
			lastControlMode = controlMode;
			return true;
		}
	}
}
