// Stand-in for the Unity engine: UnityEngine.Input. No device is attached: no key or button is ever down.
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
			return false;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return false;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return false;
		}
	}
}
