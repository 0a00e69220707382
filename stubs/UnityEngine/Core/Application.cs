// Stand-in for the Unity engine: UnityEngine.Application, fixed values of an Android player.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11
	}

	public enum NetworkReachability
	{
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public class Application
	{
		internal static bool s_QuitRequested;

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static bool isEditor
		{
			get { return false; }
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		// a real writable folder: UNITY_PERSISTENT_DATA_PATH, else one under the system's temp folder
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Path.GetTempPath(), "UnityPersistentData");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static NetworkReachability internetReachability
		{
			get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		public static int targetFrameRate { get; set; } = -1;

		public static bool runInBackground { get; set; }

		/// <summary>
		/// Only sets a flag, unlike Unity, which closes the player.
		/// </summary>
		public static void Quit()
		{
			s_QuitRequested = true;
		}

		/// <summary>
		/// Does nothing, unlike Unity, which opens the link.
		/// </summary>
		public static void OpenURL(string url)
		{
		}
	}
}
