// Stand-in for Lidgren.Network's NetClient: a peer that connects to one server. Every address the game names is
// reached on this machine: at the host that GAME_SERVER_HOST names, or else at 127.0.0.1 (the port is kept).
using System;
using System.Net;
using System.Threading;

namespace Lidgren.Network
{
	public class NetClient : NetPeer
	{
		public NetClient(NetPeerConfiguration config) : base(config)
		{
		}

		public NetConnection Connect(string host, int port, NetOutgoingMessage hailMessage)
		{
			string target = Environment.GetEnvironmentVariable("GAME_SERVER_HOST");
			if (string.IsNullOrEmpty(target))
				target = "127.0.0.1";
			IPAddress address;
			if (!IPAddress.TryParse(target, out address))
				address = Dns.GetHostAddresses(target)[0];

			NetConnection connection = new NetConnection(this, new IPEndPoint(address, port));
			connection.Status = NetConnectionStatus.InitiatedConnect;
			byte[] hail = hailMessage.Data;
			Thread thread = new Thread(() => connection.RunConnect(hail));
			thread.IsBackground = true;
			thread.Start();
			return connection;
		}
	}
}
