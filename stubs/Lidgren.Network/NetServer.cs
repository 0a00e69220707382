// Stand-in for Lidgren.Network's NetServer: a peer that listens on this machine (127.0.0.1) and takes
// connections; each one comes to the program as a ConnectionApproval message to approve.
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Lidgren.Network
{
	public class NetServer : NetPeer
	{
		TcpListener m_listener;
		readonly List<NetConnection> m_connections = new List<NetConnection>();

		public NetServer(NetPeerConfiguration config) : base(config)
		{
		}

		// the port listened on, once started
		public int Port { get; private set; }

		public override void Start()
		{
			m_listener = new TcpListener(IPAddress.Loopback, Configuration.Port);
			m_listener.Start();
			Port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
			Thread thread = new Thread(AcceptLoop);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Shutdown(string byeMessage)
		{
			m_listener.Stop();
			lock (m_connections)
			{
				foreach (NetConnection connection in m_connections)
					connection.Disconnect(byeMessage);
			}
		}

		void AcceptLoop()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = m_listener.AcceptTcpClient();
				}
				catch (SocketException)
				{
					return;
				}
				catch (System.ObjectDisposedException)
				{
					return;
				}
				NetConnection connection = new NetConnection(this, (IPEndPoint)client.Client.RemoteEndPoint);
				lock (m_connections)
					m_connections.Add(connection);
				Thread thread = new Thread(() => connection.RunAccept(client));
				thread.IsBackground = true;
				thread.Start();
			}
		}
	}
}
