// Stand-in for the Unity engine: the entry point through which a host program plays the engine's part.
//   EngineHost.SceneBuilder = name => { ... };
//       builds the root objects of the named scene. SceneManager.LoadScene(name) loads the scene at the start of
//       the next frame: the root objects of the old scene (but those kept by DontDestroyOnLoad) are destroyed, then
//       SceneBuilder is called; Awake and OnEnable of what it builds run once it returns, so that the fields it
//       sets are there when they run.
//   EngineHost.RunFrame(deltaTime);
//       one frame of the player loop: a pending scene load, the clock (deltaTime in seconds, before timeScale),
//       [RuntimeInitializeOnLoadMethod] methods (first frame), Start, Update, coroutines, LateUpdate, OnGUI,
//       WaitForEndOfFrame coroutines, queued Destroys.
//   EngineHost.PrefabBuilder = (path, type, prefab) => { ... };
//       fills the prefab that Resources.Load(path, type) gives (a blank GameObject outside the scene) with its
//       components and children; what it builds there is part of the prefab, outside the scene, too. A component
//       of the asked type that it does not add is added after it.
//   EngineHost.QuitRequested
//       true once Application.Quit was called.
//   EngineHost.ReleaseMouseButton(button);
//       the mouse button (a finger) is lifted: Input.GetMouseButtonUp(button) is true during the next frame.
//   EngineHost.PressKey(key);
//       the key (KeyCode.Escape: the Android back key) is pressed: Input.GetKeyDown(key) is true during the next frame.
using System;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static Action<string> SceneBuilder;

		public static Action<string, Type, GameObject> PrefabBuilder;

		public static bool QuitRequested
		{
			get { return Application.s_QuitRequested; }
		}

		public static void RunFrame(float deltaTime)
		{
			PlayerLoop.RunFrame(deltaTime);
		}

		public static void ReleaseMouseButton(int button)
		{
			Input.s_ReleasedButton = button;
			Input.s_ReleaseFrame = Time.frameCount + 1;
		}

		public static void PressKey(KeyCode key)
		{
			Input.s_PressedKey = key;
			Input.s_PressFrame = Time.frameCount + 1;
		}

		// a blank prefab of that name, outside the scene, filled by the host
		internal static GameObject BuildPrefab(string path, Type type, string name)
		{
			bool creating = PlayerLoop.s_CreatingAsset;
			PlayerLoop.s_CreatingAsset = true;
			try
			{
				GameObject prefab = new GameObject(name);
				if (PrefabBuilder != null)
					PrefabBuilder(path, type, prefab);
				return prefab;
			}
			finally
			{
				PlayerLoop.s_CreatingAsset = creating;
			}
		}
	}
}
