// Stand-in for the Unity engine: Handheld and TouchScreenKeyboard. No movie plays, nothing vibrates, and no
// on-screen keyboard is supported.
namespace UnityEngine
{
	public enum FullScreenMovieControlMode
	{
		Full = 0,
		Minimal = 1,
		CancelOnInput = 2,
		Hidden = 3
	}

	public enum TouchScreenKeyboardType
	{
		Default = 0,
		ASCIICapable = 1,
		NumbersAndPunctuation = 2,
		URL = 3,
		NumberPad = 4,
		PhonePad = 5,
		NamePhonePad = 6,
		EmailAddress = 7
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
