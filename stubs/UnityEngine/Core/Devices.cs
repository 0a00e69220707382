// Stand-in for the Unity engine: Handheld and TouchScreenKeyboard. No movie plays, nothing vibrates, and no
// on-screen keyboard is supported.
namespace UnityEngine
{
	public enum FullScreenMovieControlMode
	{
		CancelOnInput = 2
	}

	public enum TouchScreenKeyboardType
	{
		NumberPad = 4
	}

	public class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			return false;
		}

		public static void Vibrate()
		{
		}
	}

	public sealed class TouchScreenKeyboard
	{
		TouchScreenKeyboard()
		{
		}

		public string text { get; set; } = "";

		public bool done
		{
			get { return false; }
		}

		public static bool isSupported
		{
			get { return false; }
		}

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			return null;
		}
	}
}
