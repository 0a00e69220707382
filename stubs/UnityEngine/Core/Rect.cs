// Stand-in for the Unity engine: UnityEngine.Rect, a 2D rectangle.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A 2D rectangle kept as corner and size, with its bounds and Contains worked out from those
	/// four fields.
	/// </summary>
	[Serializable]
	public struct Rect : IEquatable<Rect>
	{
		float m_XMin;
		float m_YMin;
		float m_Width;
		float m_Height;

		public Rect(float x, float y, float width, float height)
		{
			m_XMin = x;
			m_YMin = y;
			m_Width = width;
			m_Height = height;
		}

		public float x { get { return m_XMin; } set { m_XMin = value; } }
		public float y { get { return m_YMin; } set { m_YMin = value; } }
		public float width { get { return m_Width; } set { m_Width = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }

		public Vector2 position
		{
			get { return new Vector2(m_XMin, m_YMin); }
			set { m_XMin = value.x; m_YMin = value.y; }
		}

		public Vector2 size
		{
			get { return new Vector2(m_Width, m_Height); }
		}

		public Vector2 center
		{
			get { return new Vector2(m_XMin + m_Width / 2f, m_YMin + m_Height / 2f); }
		}

		/// <summary>
		/// Min and Max here let Contains accept a negative width or height, which Unity does only
		/// when Contains is called with allowInverse true; Unity's own xMin is the stored x.
		/// </summary>
		float xMin { get { return Math.Min(m_XMin, m_XMin + m_Width); } }
		float xMax { get { return Math.Max(m_XMin, m_XMin + m_Width); } }
		float yMin { get { return Math.Min(m_YMin, m_YMin + m_Height); } }
		float yMax { get { return Math.Max(m_YMin, m_YMin + m_Height); } }

		public bool Contains(Vector2 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public bool Contains(Vector3 point)
		{
			return Contains(new Vector2(point.x, point.y));
		}

		public static bool operator ==(Rect lhs, Rect rhs)
		{
			return lhs.m_XMin == rhs.m_XMin && lhs.m_YMin == rhs.m_YMin && lhs.m_Width == rhs.m_Width && lhs.m_Height == rhs.m_Height;
		}

		public static bool operator !=(Rect lhs, Rect rhs)
		{
			return !(lhs == rhs);
		}

		public bool Equals(Rect other)
		{
			return this == other;
		}

		public override bool Equals(object other)
		{
			return other is Rect && this == (Rect)other;
		}

		public override int GetHashCode()
		{
			return m_XMin.GetHashCode() ^ (m_Width.GetHashCode() << 2) ^ (m_YMin.GetHashCode() >> 2) ^ (m_Height.GetHashCode() >> 1);
		}

		public override string ToString()
		{
			return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", m_XMin, m_YMin, m_Width, m_Height);
		}
	}
}
