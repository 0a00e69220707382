// Stand-in for the Unity engine: UnityEngine.Random, Unity's ranges (int: max exclusive, float: max inclusive).
namespace UnityEngine
{
	public sealed class Random
	{
		static readonly System.Random s_Random = new System.Random();

		public static float value
		{
			get { return (float)s_Random.NextDouble(); }
		}

		// a point inside the sphere of radius 1, evenly spread
		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (p.sqrMagnitude <= 1f)
						return p;
				}
			}
		}

		public static int Range(int min, int max)
		{
			if (min >= max)
				return min;
			return s_Random.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)s_Random.NextDouble() * (max - min);
		}
	}
}
