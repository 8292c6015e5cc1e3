// Stand-in for Unity's Debug: log lines go to standard error, so the host's own output stays
// plain; errors and exceptions are also kept in Engine.errors. The draw calls draw nothing.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>
		/// Where log lines go; the host may silence them.
		/// </summary>
		public static TextWriter output = Console.Error;

		public static void Log(object message) { output.WriteLine(message); }
		public static void LogWarning(object message) { output.WriteLine("Warning: " + message); }

		public static void LogError(object message)
		{
			Engine.errors.Add(message + string.Empty);
			output.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			string at = exception.StackTrace == null ? string.Empty : exception.StackTrace.Split('\n')[0].Trim();
			Engine.errors.Add(exception.GetType().Name + ": " + exception.Message + " " + at);
			output.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message + " " + at);
		}

		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}
}
