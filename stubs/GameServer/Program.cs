// Stand-in for the game server and the chat server: the program. Ports: the first and second argument, else
// GAME_SERVER_PORT and CHAT_SERVER_PORT, else 6000 and 6001 (the server list's GamePort and ChatPort). The board web
// server: the third argument, else BOARD_SERVER_PORT, else 38080 (the port of the client's board address).
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int gamePort = Port(args, 0, "GAME_SERVER_PORT", 6000);
			int chatPort = Port(args, 1, "CHAT_SERVER_PORT", 6001);
			Server server = new Server(gamePort, chatPort);
			server.Start();
			Console.WriteLine("Game server on 127.0.0.1:" + server.GamePort + ", chat server on 127.0.0.1:" + server.ChatPort);
			int boardPort = Port(args, 2, "BOARD_SERVER_PORT", BoardServer.Port);
			new BoardServer(boardPort).Start();
			Console.WriteLine("Board server on 127.0.0.1:" + boardPort);
			Thread.Sleep(Timeout.Infinite);
		}

		static int Port(string[] args, int index, string variable, int defaultPort)
		{
			if (args.Length > index)
				return int.Parse(args[index]);
			string value = Environment.GetEnvironmentVariable(variable);
			return string.IsNullOrEmpty(value) ? defaultPort : int.Parse(value);
		}
	}
}
