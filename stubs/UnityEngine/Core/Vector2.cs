// Stand-in for the Unity engine: UnityEngine.Vector2, a 2D vector with Unity's math.
using System;

namespace UnityEngine
{
	/// <summary>
	/// == allows a small distance, while Equals needs exactly equal components, so two vectors can
	/// be == yet not Equals.
	/// </summary>
	[Serializable]
	public struct Vector2 : IEquatable<Vector2>
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static Vector2 one { get { return new Vector2(1f, 1f); } }

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y); }
		}

		public float sqrMagnitude
		{
			get { return x * x + y * y; }
		}

		public static float Distance(Vector2 a, Vector2 b)
		{
			return (a - b).magnitude;
		}

		public static Vector2 Scale(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x * b.x, a.y * b.y);
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }

		public static bool operator ==(Vector2 lhs, Vector2 rhs)
		{
			return (lhs - rhs).sqrMagnitude < 9.9999994E-11f;
		}

		public static bool operator !=(Vector2 lhs, Vector2 rhs)
		{
			return !(lhs == rhs);
		}

		public bool Equals(Vector2 other)
		{
			return x == other.x && y == other.y;
		}

		public override bool Equals(object other)
		{
			return other is Vector2 && Equals((Vector2)other);
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2);
		}

		public override string ToString()
		{
			return string.Format("({0:F1}, {1:F1})", x, y);
		}
	}
}
