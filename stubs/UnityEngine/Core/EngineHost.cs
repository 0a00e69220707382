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
//   EngineHost.QuitRequested
//       true once Application.Quit was called.
using System;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static Action<string> SceneBuilder;

		public static bool QuitRequested
		{
			get { return Application.s_QuitRequested; }
		}

		public static void RunFrame(float deltaTime)
		{
			PlayerLoop.RunFrame(deltaTime);
		}
	}
}
