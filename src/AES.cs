using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The AES format of the version file, the server list and the payment check: the password's
/// SHA-256 hash is the key, the text is UTF-8, the cipher is CBC with PKCS7 padding, and the
/// random IV is written before the cipher text, all as one Base64 string.
/// </summary>
public class AES
{
	static byte[] MakeKey(string password)
	{
		using (SHA256 sha = SHA256.Create())
		{
			return sha.ComputeHash(Encoding.UTF8.GetBytes(password));
		}
	}

	public static string Encrypt(string plainText, string password)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = MakeKey(password);
			aes.GenerateIV();
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;

			using (MemoryStream ms = new MemoryStream())
			{
				ms.Write(aes.IV, 0, aes.IV.Length);
				using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
				{
					byte[] plain = Encoding.UTF8.GetBytes(plainText);
					cs.Write(plain, 0, plain.Length);
				}
				return Convert.ToBase64String(ms.ToArray());
			}
		}
	}

	/// <summary>
	/// Throws on text that is not Base64 or not encrypted with this password.
	/// </summary>
	public static string Decrypt(string cipherText, string password)
	{
		byte[] data = Convert.FromBase64String(cipherText);

		using (Aes aes = Aes.Create())
		{
			aes.Key = MakeKey(password);
			byte[] iv = new byte[aes.BlockSize / 8];
			Array.Copy(data, iv, iv.Length);
			aes.IV = iv;
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;

			using (ICryptoTransform decryptor = aes.CreateDecryptor())
			{
				byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
				return Encoding.UTF8.GetString(plain);
			}
		}
	}

	public static bool TryDecrypt(string cipherText, string password, out string plainText)
	{
		try
		{
			plainText = Decrypt(cipherText, password);
			return true;
		}
		catch (Exception)
		{
			plainText = null;
			return false;
		}
	}
}
