// Stand-in for the Unity engine: Texture, Texture2D, TextureFormat and Sprite. Textures keep their size; no
// pixel is decoded or drawn.
using System;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3,
		ARGB32 = 5
	}

	public class Texture : Object
	{
		protected int m_Width;
		protected int m_Height;

		public virtual int width
		{
			get { return m_Width; }
		}

		public virtual int height
		{
			get { return m_Height; }
		}
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			m_Width = width;
			m_Height = height;
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
		{
		}

		// Takes the size from a PNG header; other data leaves the size as it was.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0)
				return false;
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
			{
				m_Width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				m_Height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			}
			return true;
		}
	}

	public class Sprite : Object
	{
		Texture2D m_Texture;

		public Texture2D texture
		{
			get { return m_Texture; }
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			Sprite sprite = new Sprite();
			sprite.m_Texture = texture;
			return sprite;
		}
	}
}
