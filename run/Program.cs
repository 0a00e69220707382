// The start of the game: plays the part the Unity engine plays in a player. It starts the server stand-ins of
// stubs/GameServer on this machine (the version server with the server list; the game and chat servers), loads the
// first scene and runs the engine stand-in's player loop, one frame at the frame rate the game asks for
// (Application.targetFrameRate), until the game quits or the frame limit passes. The game's log goes to the console.
// The player's taps come on standard input (Taps), applied between two frames.
//   dotnet run --project run -- [frames] [scene]
// frames: the frame limit (none or 0: until the game quits); scene: the first scene (default LogoScene), as the
// editor plays the scene that is open.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

namespace Run
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int frameLimit = args.Length > 0 ? int.Parse(args[0]) : 0;
			string scene = args.Length > 1 ? args[1] : SceneDefine.LOGOSCENE;

			global::GameServer.WebServer web = Host.StartWebServer();
			global::GameServer.Server server = Host.StartServer();

			Host.Start(scene);
			Taps.Read(Console.In);
			Stopwatch clock = Stopwatch.StartNew();
			double last = 0.0;
			for (int frame = 0; !EngineHost.QuitRequested && (frameLimit <= 0 || frame < frameLimit); frame++)
			{
				int rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
				double next = last + 1.0 / rate;
				double now = clock.Elapsed.TotalSeconds;
				if (next > now)
					Thread.Sleep(TimeSpan.FromSeconds(next - now));
				now = clock.Elapsed.TotalSeconds;
				EngineHost.RunFrame((float)(now - last));
				Taps.Apply();
				last = now;
			}

			server.Stop();
			web.Stop();
			return 0;
		}
	}
}
