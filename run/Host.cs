// The start, the engine's part: hooks the scene and prefab builders into the engine stand-in, loads the first scene
// and starts the server stand-ins on this machine.
using System;
using UnityEngine;

namespace Run
{
	public static class Host
	{
		// the game server and chat server stand-in, on the ports the server list gives when it names none
		public static global::GameServer.Server StartServer()
		{
			ProtoServerList ports = new ProtoServerList();
			global::GameServer.Server server = new global::GameServer.Server(ports.GamePort, ports.ChatPort);
			server.Start();
			Console.WriteLine("Game server on 127.0.0.1:" + server.GamePort + ", chat server on 127.0.0.1:" + server.ChatPort);
			return server;
		}

		// the version server and the server list, naming the game server on those ports, and the board server the
		// version file names
		public static global::GameServer.WebServer StartWebServer()
		{
			ProtoServerList ports = new ProtoServerList();
			global::GameServer.WebServer web = new global::GameServer.WebServer(ports.GamePort, ports.ChatPort);
			web.Start();
			Console.WriteLine("Version server on 127.0.0.1:" + global::GameServer.WebServer.Port);
			new global::GameServer.BoardServer(global::GameServer.BoardServer.Port).Start();
			Console.WriteLine("Board server on 127.0.0.1:" + global::GameServer.BoardServer.Port);
			return web;
		}

		// the player's start: the first scene is loaded at the first frame
		public static void Start(string sceneName = SceneDefine.LOGOSCENE)
		{
			EngineHost.SceneBuilder = Scenes.Build;
			EngineHost.PrefabBuilder = Prefabs.Build;
			UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
		}
	}
}
