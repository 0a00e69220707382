// Stand-in for the Unity engine: UnityEngine.Debug, writing the log to the console.
using System;

namespace UnityEngine
{
	public class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			Console.Error.WriteLine("Exception: " + exception);
		}

		// pauses the editor; a player goes on
		public static void Break()
		{
		}

		public static void DrawLine(Vector3 start, Vector3 end)
		{
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
		{
		}
	}
}
