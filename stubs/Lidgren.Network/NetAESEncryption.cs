// Stand-in for Lidgren.Network's NetAESEncryption: AES over a message's bytes with a key both ends hold; each
// message carries its own random IV in front.
using System.Security.Cryptography;

namespace Lidgren.Network
{
	public class NetAESEncryption
	{
		readonly byte[] m_key;

		public NetAESEncryption(byte[] key)
		{
			m_key = key;
		}

		internal byte[] Encrypt(byte[] data)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = m_key;
				aes.GenerateIV();
				byte[] cipher = aes.EncryptCbc(data, aes.IV);
				byte[] result = new byte[aes.IV.Length + cipher.Length];
				aes.IV.CopyTo(result, 0);
				cipher.CopyTo(result, aes.IV.Length);
				return result;
			}
		}

		internal byte[] Decrypt(byte[] data)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = m_key;
				byte[] iv = new byte[aes.BlockSize / 8];
				System.Array.Copy(data, iv, iv.Length);
				return aes.DecryptCbc(new System.ReadOnlySpan<byte>(data, iv.Length, data.Length - iv.Length), iv);
			}
		}
	}
}
