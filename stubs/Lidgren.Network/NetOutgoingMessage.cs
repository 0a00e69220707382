// Stand-in for Lidgren.Network's NetOutgoingMessage: values written one after another into a byte buffer.
using System.IO;
using System.Net;

namespace Lidgren.Network
{
	public class NetOutgoingMessage
	{
		MemoryStream m_stream = new MemoryStream();
		BinaryWriter m_writer;

		internal NetOutgoingMessage()
		{
			m_writer = new BinaryWriter(m_stream);
		}

		/// <summary>
		/// A bool takes a whole byte here, unlike Lidgren, which writes it as a single bit.
		/// </summary>
		public void Write(bool value) { m_writer.Write(value); }
		public void Write(byte value) { m_writer.Write(value); }
		public void Write(sbyte value) { m_writer.Write(value); }
		public void Write(short value) { m_writer.Write(value); }
		public void Write(int value) { m_writer.Write(value); }
		public void Write(long value) { m_writer.Write(value); }
		public void Write(float value) { m_writer.Write(value); }
		public void Write(byte[] source) { m_writer.Write(source); }

		public void Write(string source)
		{
			m_writer.Write(source == null ? string.Empty : source);
		}

		public void Write(IPEndPoint endPoint)
		{
			byte[] address = endPoint.Address.GetAddressBytes();
			m_writer.Write((byte)address.Length);
			m_writer.Write(address);
			m_writer.Write((ushort)endPoint.Port);
		}

		// replaces the content by its encryption
		public void Encrypt(NetAESEncryption encryption)
		{
			byte[] data = encryption.Encrypt(Data);
			m_stream = new MemoryStream();
			m_writer = new BinaryWriter(m_stream);
			m_writer.Write(data);
		}

		internal byte[] Data
		{
			get { m_writer.Flush(); return m_stream.ToArray(); }
		}
	}
}
