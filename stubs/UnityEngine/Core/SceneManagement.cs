// Stand-in for the Unity engine: UnityEngine.SceneManagement (SceneManager, Scene). A scene is loaded at the start
// of the next frame; the host builds its objects through EngineHost.SceneBuilder.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		string m_Name;

		internal Scene(string name)
		{
			m_Name = name;
		}

		public string name
		{
			get { return m_Name; }
		}
	}

	public class SceneManager
	{
		static Scene s_Active = new Scene("");
		static readonly List<string> s_Pending = new List<string>();

		public static Scene GetActiveScene()
		{
			return s_Active;
		}

		public static void LoadScene(string sceneName)
		{
			s_Pending.Add(sceneName);
		}

		// called by the player loop at the start of a frame
		internal static void LoadPending()
		{
			if (s_Pending.Count == 0)
				return;
			string[] pending = s_Pending.ToArray();
			s_Pending.Clear();
			foreach (string sceneName in pending)
			{
				s_Active = new Scene(sceneName);
				PlayerLoop.LoadScene(sceneName);
			}
		}
	}
}
