// Stand-in for the Unity engine: UnityEngine.Input. No device is attached: no key or button is ever down; a mouse
// button that the host lifts (EngineHost.ReleaseMouseButton, a finger lifted) is released during the next frame, and a
// key that the host presses (EngineHost.PressKey, the Android back key) is down during the next frame.
namespace UnityEngine
{
	public enum KeyCode
	{
		Return = 13,
		Escape = 27
	}

	public sealed class Input
	{
		public static bool multiTouchEnabled { get; set; } = true;

		// the button lifted and the frame it is released in
		internal static int s_ReleasedButton = -1;
		internal static int s_ReleaseFrame;

		// the key pressed and the frame it is down in
		internal static KeyCode s_PressedKey;
		internal static int s_PressFrame;

		public static int touchCount
		{
			get { return 0; }
		}

		public static Vector3 mousePosition
		{
			get { return Vector3.zero; }
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return key == s_PressedKey && Time.frameCount == s_PressFrame;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return false;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == s_ReleasedButton && Time.frameCount == s_ReleaseFrame;
		}
	}
}
