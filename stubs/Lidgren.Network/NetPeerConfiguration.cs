// Stand-in for Lidgren.Network's NetPeerConfiguration: the settings a peer starts with. Over TCP the handshake
// and ping settings have nothing to act on and are only held; the application name is not compared.
namespace Lidgren.Network
{
	public class NetPeerConfiguration
	{
		public NetPeerConfiguration(string appIdentifier)
		{
		}

		// the port a server listens on (0: any free port)
		public int Port { get; set; }

		public int MaximumHandshakeAttempts { get; set; }
		public float ResendHandshakeInterval { get; set; }
		public float ConnectionTimeout { get; set; }
		public float PingInterval { get; set; }
		public bool UseSendPing { get; set; }
	}
}
