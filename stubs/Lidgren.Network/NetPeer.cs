// Stand-in for Lidgren.Network's NetPeer: the messages its connections receive wait in a queue until the program
// reads them; a connection takes on a new status when the program reads the message that tells of it.
using System.Collections.Concurrent;
using System.Threading;

namespace Lidgren.Network
{
	public class NetPeer
	{
		readonly ConcurrentQueue<NetIncomingMessage> m_messages = new ConcurrentQueue<NetIncomingMessage>();
		readonly AutoResetEvent m_messageArrived = new AutoResetEvent(false);

		public NetPeer(NetPeerConfiguration config)
		{
			Configuration = config;
		}

		public NetPeerConfiguration Configuration { get; private set; }

		public object Tag { get; set; }

		public virtual void Start()
		{
		}

		public NetOutgoingMessage CreateMessage()
		{
			return new NetOutgoingMessage();
		}

		public NetIncomingMessage ReadMessage()
		{
			NetIncomingMessage msg;
			if (!m_messages.TryDequeue(out msg))
				return null;
			if (msg.MessageType == NetIncomingMessageType.StatusChanged)
				msg.SenderConnection.Status = msg.m_Status;
			return msg;
		}

		public NetIncomingMessage WaitMessage(int maxMillis)
		{
			NetIncomingMessage msg = ReadMessage();
			if (msg != null)
				return msg;
			m_messageArrived.WaitOne(maxMillis);
			return ReadMessage();
		}

		internal void Enqueue(NetIncomingMessage msg)
		{
			m_messages.Enqueue(msg);
			m_messageArrived.Set();
		}

		// a StatusChanged message holds the new status and the reason, as a byte and a string
		internal void EnqueueStatus(NetConnection connection, NetConnectionStatus status, string reason)
		{
			NetOutgoingMessage content = new NetOutgoingMessage();
			content.Write((byte)status);
			content.Write(reason);
			NetIncomingMessage msg = new NetIncomingMessage(NetIncomingMessageType.StatusChanged, connection, content.Data);
			msg.m_Status = status;
			Enqueue(msg);
		}
	}
}
