// Stand-in for the Unity engine: UnityEngine.Screen, a fixed landscape phone screen.
namespace UnityEngine
{
	/// <summary>
	/// Screen always reports 1280 by 720, whatever the window size.
	/// </summary>
	public enum ScreenOrientation
	{
		Portrait = 1,
		LandscapeLeft = 3,
		AutoRotation = 5
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public sealed class Screen
	{
		public static int width
		{
			get { return 1280; }
		}

		public static int height
		{
			get { return 720; }
		}

		public static bool fullScreen { get; set; } = true;

		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;

		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}
}
