// Stand-in for the Unity engine: GUI and GUILayout, the immediate-mode debug GUI. Nothing is drawn and no
// button is ever pressed.
namespace UnityEngine
{
	public class GUI
	{
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
	}

	public class GUILayout
	{
		public static void Label(string text)
		{
		}

		public static bool Button(string text)
		{
			return false;
		}
	}
}
