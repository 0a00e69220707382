// Stand-in for the game server and the chat server. Each listens on this machine; it approves every client,
// handing it the key that encrypts the messages after. The game server answers the lord requests from the lords it
// keeps (Lords), the mail, guild, friend and arena requests from their state (Social), refuses the store purchases
// as invalid, and answers every other request with the success code and a plain value of each result type the
// request names (empty, zero, or this machine's clock for a time). The chat server puts a user in the channel and
// the guild room that it joins or changes to, and sends a chat message published there, from the user that joined
// on that link, to the users of the guild room for a guild line, of the channel for a normal one, to every user for
// any other. To a user that joins a channel or changes to one, it sends the chat lines of Grant.txt's lords. It pushes
// nothing else.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using Lidgren.Network;
using Locus.NetMessage;

namespace GameServer
{
	public class Server
	{
		readonly NetServer m_gamePeer;
		readonly NetServer m_chatPeer;
		// a chat link's user and its rooms
		class ChatUser
		{
			public long Id;
			public int Channel;
			public int Guild;
		}

		readonly Dictionary<NetConnection, ChatUser> m_chatUsers = new Dictionary<NetConnection, ChatUser>();
		readonly Lords m_lords = new Lords();
		readonly Social m_social;
		volatile bool m_running;

		public Server(int gamePort, int chatPort)
		{
			m_social = new Social(m_lords);
			NetPeerConfiguration gameConfig = new NetPeerConfiguration("GameServer");
			gameConfig.Port = gamePort;
			m_gamePeer = new NetServer(gameConfig);
			NetPeerConfiguration chatConfig = new NetPeerConfiguration("ChatServer");
			chatConfig.Port = chatPort;
			m_chatPeer = new NetServer(chatConfig);
		}

		public int GamePort
		{
			get { return m_gamePeer.Port; }
		}

		public int ChatPort
		{
			get { return m_chatPeer.Port; }
		}

		public Social Social
		{
			get { return m_social; }
		}

		public void Start()
		{
			Serializers.ApplyCommonSerializers();
			m_running = true;
			foreach (NetServer peer in new NetServer[] { m_gamePeer, m_chatPeer })
			{
				peer.Start();
				NetServer served = peer;
				Thread thread = new Thread(() => Run(served));
				thread.IsBackground = true;
				thread.Start();
			}
		}

		public void Stop()
		{
			m_running = false;
			m_gamePeer.Shutdown("Server shut down");
			m_chatPeer.Shutdown("Server shut down");
		}

		void Run(NetServer peer)
		{
			while (m_running)
			{
				NetIncomingMessage msg = peer.WaitMessage(100);
				if (msg == null)
					continue;
				NetConnection connection = msg.SenderConnection;
				switch (msg.MessageType)
				{
					case NetIncomingMessageType.ConnectionApproval:
						byte[] key = RandomNumberGenerator.GetBytes(16);
						connection.Tag = new NetAESEncryption(key);
						NetOutgoingMessage hail = peer.CreateMessage();
						hail.Write(key);
						connection.Approve(hail);
						break;
					case NetIncomingMessageType.StatusChanged:
						if (connection.Status == NetConnectionStatus.Disconnected)
						{
							lock (m_chatUsers)
								m_chatUsers.Remove(connection);
						}
						break;
					case NetIncomingMessageType.Data:
						msg.Decrypt((NetAESEncryption)connection.Tag);
						NetMessageKind kind = (NetMessageKind)msg.ReadByte();
						if (kind == NetMessageKind.OPR)
							Answer(peer, connection, msg);
						else if (kind == NetMessageKind.RPC && peer == m_chatPeer)
							Publish(connection, msg);
						break;
				}
			}
		}

		void Answer(NetServer peer, NetConnection connection, NetIncomingMessage msg)
		{
			int requestId = msg.ReadInt32();
			string methodName = msg.ReadString();
			Type[] resultTypes = new Type[msg.ReadByte()];
			for (int i = 0; i < resultTypes.Length; i++)
				resultTypes[i] = Type.GetType(msg.ReadString(), true);
			object[] args = ReadArgs(msg);

			NetOutgoingMessage reply = peer.CreateMessage();
			reply.Write((byte)NetMessageKind.Response);
			reply.Write(requestId);
			sbyte returnCode = 0;
			object[] results = null;
			// no store receipt is valid here: a purchase the client asks to validate is refused
			if (methodName == "sendShopBuyGem" || methodName == "sendBuyPackage")
				returnCode = (sbyte)ErrorCode.PurchaseValidationFail;
			else if (peer == m_chatPeer)
				results = JoinRoom(connection, methodName, args);
			else
			{
				lock (m_lords)
				{
					if (!m_lords.Answer(connection, methodName, args, out results, out returnCode) && m_lords.Of(connection) != null)
						results = m_social.Answer(m_lords.Of(connection), methodName, args, out returnCode);
				}
			}
			reply.Write(returnCode);
			for (int i = 0; i < resultTypes.Length; i++)
				NetSerializers.Write(resultTypes[i], results != null ? results[i] : PlainValue(resultTypes[i]), reply);
			reply.Encrypt((NetAESEncryption)connection.Tag);
			connection.SendMessage(reply);
			// the lords of Grant.txt say their lines to the user that joined a channel or changed to one
			if (peer == m_chatPeer && results != null)
			{
				foreach (KeyValuePair<string, string> line in Grant.Lines)
					Push(connection, m_lords.Named(line.Key).Id, (sbyte)eChatType.Normal, line.Key + " : " + line.Value);
			}
		}

		// joinRoomOPR (worldCode, channel, guildCode, the user) and changeRoomOPR (worldCode, channel, guildCode): the
		// user is in that channel and guild room
		object[] JoinRoom(NetConnection connection, string methodName, object[] args)
		{
			if (methodName != "joinRoomOPR" && methodName != "changeRoomOPR")
				return null;
			lock (m_chatUsers)
			{
				ChatUser user;
				if (!m_chatUsers.TryGetValue(connection, out user))
				{
					user = new ChatUser();
					m_chatUsers[connection] = user;
				}
				if (methodName == "joinRoomOPR")
					user.Id = ((ChatUserInfo)args[3]).Id;
				user.Channel = (int)args[1];
				user.Guild = (int)args[2];
				return new object[] { new JoinRoomData(JoinRoomResult.Success, user.Channel, 0, 0), new JoinRoomData(JoinRoomResult.Success, user.Guild, 0, 0) };
			}
		}

		void Publish(NetConnection connection, NetIncomingMessage msg)
		{
			if (msg.ReadString() != "publishMessageRPC")
				return;
			object[] args = ReadArgs(msg);
			eChatType chatType = (eChatType)(sbyte)args[0];
			lock (m_chatUsers)
			{
				ChatUser sender;
				if (!m_chatUsers.TryGetValue(connection, out sender))
					return;
				foreach (KeyValuePair<NetConnection, ChatUser> pair in m_chatUsers)
				{
					NetConnection listener = pair.Key;
					if ((chatType == eChatType.Guild && pair.Value.Guild != sender.Guild) || (chatType == eChatType.Normal && pair.Value.Channel != sender.Channel))
						continue;
					Push(listener, sender.Id, args[0], args[1]);
				}
			}
		}

		// a chat line (the sender's id, its type, its text) to the user on the link
		void Push(NetConnection listener, long senderId, object chatType, object message)
		{
			NetOutgoingMessage push = m_chatPeer.CreateMessage();
			push.Write((byte)NetMessageKind.RPC);
			push.Write("OnRoomMessage");
			push.Write((byte)3);
			NetSerializers.WriteObject(senderId, push);
			NetSerializers.WriteObject(chatType, push);
			NetSerializers.WriteObject(message, push);
			push.Encrypt((NetAESEncryption)listener.Tag);
			listener.SendMessage(push);
		}

		static object[] ReadArgs(NetIncomingMessage msg)
		{
			object[] args = new object[msg.ReadByte()];
			for (int i = 0; i < args.Length; i++)
				args[i] = NetSerializers.ReadObject(msg);
			return args;
		}

		// an empty string, list or dictionary, this machine's clock for a time, a zero value, or an object with nothing
		// set but empty strings and lists
		internal static object PlainValue(Type type)
		{
			if (type == typeof(DateTime))
				return DateTime.UtcNow;
			if (type == typeof(string))
				return string.Empty;
			if (type.IsArray)
				return Array.CreateInstance(type.GetElementType(), 0);
			if (type == typeof(object))
				return null;
			object value = NetSerializers.CreateInstance(type);
			if (type.IsValueType || value is System.Collections.IEnumerable)
				return value;
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.GetValue(value) == null && IsPlainList(f.FieldType))
					f.SetValue(value, PlainValue(f.FieldType));
			}
			foreach (PropertyInfo p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
			{
				if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && IsPlainList(p.PropertyType) && p.GetValue(value) == null)
					p.SetValue(value, PlainValue(p.PropertyType));
			}
			return value;
		}

		static bool IsPlainList(Type type)
		{
			return type == typeof(string) || typeof(System.Collections.IList).IsAssignableFrom(type);
		}
	}
}
