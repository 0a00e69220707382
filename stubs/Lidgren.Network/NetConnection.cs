// Stand-in for Lidgren.Network's NetConnection: one TCP link between two peers. Each frame on the wire is its
// length (4 bytes), its kind (1 byte) and its content: the hail that asks to connect, the approval with the
// server's hail, a message, or the reason of a disconnect.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Lidgren.Network
{
	public class NetConnection
	{
		const byte c_Connect = 1;
		const byte c_Approve = 2;
		const byte c_Data = 3;
		const byte c_Disconnect = 4;

		readonly NetPeer m_peer;
		readonly object m_sendLock = new object();
		TcpClient m_client;
		NetworkStream m_stream;
		int m_closed;

		internal NetConnection(NetPeer peer, IPEndPoint remoteEndPoint)
		{
			m_peer = peer;
			RemoteEndPoint = remoteEndPoint;
		}

		public NetPeer Peer
		{
			get { return m_peer; }
		}

		public NetConnectionStatus Status { get; internal set; }

		public IPEndPoint RemoteEndPoint { get; private set; }

		// the hail the server approved this connection with
		public NetIncomingMessage RemoteHailMessage { get; private set; }

		public object Tag { get; set; }

		public void SendMessage(NetOutgoingMessage msg)
		{
			if (Status != NetConnectionStatus.Connected)
				return;
			try
			{
				SendFrame(c_Data, msg.Data);
			}
			catch (Exception)
			{
				Close("Connection lost");
			}
		}

		// server side: lets the connection in, handing the client this hail
		public void Approve(NetOutgoingMessage localHail)
		{
			m_peer.EnqueueStatus(this, NetConnectionStatus.Connected, "Connected");
			try
			{
				SendFrame(c_Approve, localHail.Data);
			}
			catch (Exception)
			{
				Close("Connection lost");
			}
		}

		public void Disconnect(string byeMessage)
		{
			bool connected = Status == NetConnectionStatus.Connected;
			if (Status != NetConnectionStatus.Disconnected)
				Status = NetConnectionStatus.Disconnecting;
			// this side's close (and its reason) is taken before the bye goes: the other side closes the link as
			// soon as it reads it, and the read loop here would take that for a lost link
			if (Interlocked.Exchange(ref m_closed, 1) == 1)
				return;
			if (connected)
			{
				NetOutgoingMessage bye = new NetOutgoingMessage();
				bye.Write(byeMessage);
				try
				{
					SendFrame(c_Disconnect, bye.Data);
				}
				catch (Exception)
				{
				}
			}
			if (m_client != null)
				m_client.Close();
			m_peer.EnqueueStatus(this, NetConnectionStatus.Disconnected, byeMessage);
		}

		// client side: connects, sends the hail and waits for the approval, then reads until the link ends
		internal void RunConnect(byte[] hail)
		{
			byte kind;
			byte[] data;
			try
			{
				m_client = new TcpClient();
				m_client.NoDelay = true;
				m_client.Connect(RemoteEndPoint);
				m_stream = m_client.GetStream();
				SendFrame(c_Connect, hail);
				if (!ReadFrame(out kind, out data) || kind != c_Approve)
				{
					Close(kind == c_Disconnect ? new NetIncomingMessage(NetIncomingMessageType.Data, this, data).ReadString() : "Failed to establish connection");
					return;
				}
			}
			catch (Exception)
			{
				Close("Failed to establish connection");
				return;
			}
			RemoteHailMessage = new NetIncomingMessage(NetIncomingMessageType.Data, this, data);
			if (Volatile.Read(ref m_closed) == 1)
			{
				m_client.Close();
				return;
			}
			m_peer.EnqueueStatus(this, NetConnectionStatus.Connected, "Connected");
			ReadLoop();
		}

		// server side: reads the hail and hands it on for approval, then reads until the link ends
		internal void RunAccept(TcpClient client)
		{
			m_client = client;
			m_client.NoDelay = true;
			m_stream = client.GetStream();
			byte kind;
			byte[] data;
			try
			{
				if (!ReadFrame(out kind, out data) || kind != c_Connect)
				{
					Close("Failed to establish connection");
					return;
				}
			}
			catch (Exception)
			{
				Close("Failed to establish connection");
				return;
			}
			m_peer.Enqueue(new NetIncomingMessage(NetIncomingMessageType.ConnectionApproval, this, data));
			ReadLoop();
		}

		void ReadLoop()
		{
			byte kind;
			byte[] data;
			try
			{
				while (ReadFrame(out kind, out data))
				{
					if (kind == c_Data)
					{
						m_peer.Enqueue(new NetIncomingMessage(NetIncomingMessageType.Data, this, data));
					}
					else if (kind == c_Disconnect)
					{
						Close(new NetIncomingMessage(NetIncomingMessageType.Data, this, data).ReadString());
						return;
					}
				}
			}
			catch (Exception)
			{
			}
			Close("Connection lost");
		}

		// the first close tells the peer, with its reason
		void Close(string reason)
		{
			if (Interlocked.Exchange(ref m_closed, 1) == 1)
				return;
			if (m_client != null)
				m_client.Close();
			m_peer.EnqueueStatus(this, NetConnectionStatus.Disconnected, reason);
		}

		bool ReadFrame(out byte kind, out byte[] data)
		{
			byte[] header = new byte[5];
			kind = 0;
			data = null;
			try
			{
				m_stream.ReadExactly(header, 0, header.Length);
			}
			catch (EndOfStreamException)
			{
				return false;
			}
			kind = header[4];
			data = new byte[BitConverter.ToInt32(header, 0)];
			m_stream.ReadExactly(data, 0, data.Length);
			return true;
		}

		void SendFrame(byte kind, byte[] data)
		{
			byte[] frame = new byte[5 + data.Length];
			BitConverter.GetBytes(data.Length).CopyTo(frame, 0);
			frame[4] = kind;
			data.CopyTo(frame, 5);
			lock (m_sendLock)
				m_stream.Write(frame, 0, frame.Length);
		}
	}
}
