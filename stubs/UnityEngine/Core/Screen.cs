// Stand-in for the Unity engine: UnityEngine.Screen, a fixed landscape phone screen.
namespace UnityEngine
{
	public enum ScreenOrientation
	{
		Unknown = 0,
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4,
		AutoRotation = 5,
		Landscape = 3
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
