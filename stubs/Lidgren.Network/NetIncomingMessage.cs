// Stand-in for Lidgren.Network's NetIncomingMessage: a received message, read back value by value in the order
// it was written.
using System.IO;
using System.Net;

namespace Lidgren.Network
{
	public class NetIncomingMessage
	{
		BinaryReader m_reader;

		internal NetIncomingMessage(NetIncomingMessageType type, NetConnection sender, byte[] data)
		{
			MessageType = type;
			SenderConnection = sender;
			m_reader = new BinaryReader(new MemoryStream(data));
		}

		public NetIncomingMessageType MessageType { get; private set; }
		public NetConnection SenderConnection { get; private set; }

		// the status a StatusChanged message carries, taken on by the connection when the message is read
		internal NetConnectionStatus m_Status;

		public bool ReadBoolean() { return m_reader.ReadBoolean(); }
		public byte ReadByte() { return m_reader.ReadByte(); }
		public sbyte ReadSByte() { return m_reader.ReadSByte(); }
		public short ReadInt16() { return m_reader.ReadInt16(); }
		public int ReadInt32() { return m_reader.ReadInt32(); }
		public long ReadInt64() { return m_reader.ReadInt64(); }
		public float ReadFloat() { return m_reader.ReadSingle(); }
		public string ReadString() { return m_reader.ReadString(); }
		public byte[] ReadBytes(int numberOfBytes) { return m_reader.ReadBytes(numberOfBytes); }

		public IPEndPoint ReadIPEndPoint()
		{
			byte[] address = m_reader.ReadBytes(m_reader.ReadByte());
			return new IPEndPoint(new IPAddress(address), m_reader.ReadUInt16());
		}

		// replaces the content by its decryption; the message is then read from its start
		public void Decrypt(NetAESEncryption encryption)
		{
			MemoryStream stream = (MemoryStream)m_reader.BaseStream;
			m_reader = new BinaryReader(new MemoryStream(encryption.Decrypt(stream.ToArray())));
		}
	}
}
