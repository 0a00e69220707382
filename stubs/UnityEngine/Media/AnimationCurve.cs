// Stand-in for the Unity engine: AnimationCurve and Keyframe. Evaluate is the engine's cubic Hermite curve
// through the keys with the flat tangents that Keyframe(time, value) gives; before the first key the curve
// holds, after the last the post wrap mode applies.
namespace UnityEngine
{
	public struct Keyframe
	{
		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}

		public float time { get; set; }

		public float value { get; set; }
	}

	[System.Serializable]
	public class AnimationCurve
	{
		Keyframe[] m_Keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			m_Keys = keys == null ? new Keyframe[0] : (Keyframe[])keys.Clone();
			System.Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
		}

		public Keyframe[] keys
		{
			get { return (Keyframe[])m_Keys.Clone(); }
			set { m_Keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone(); }
		}

		public int length
		{
			get { return m_Keys.Length; }
		}

		public WrapMode postWrapMode { get; set; }

		public float Evaluate(float time)
		{
			if (m_Keys.Length == 0)
				return 0f;
			Keyframe first = m_Keys[0];
			Keyframe last = m_Keys[m_Keys.Length - 1];
			if (time <= first.time)
				return first.value;
			if (time >= last.time)
			{
				float span = last.time - first.time;
				if (span <= 0f)
					return last.value;
				if (postWrapMode == WrapMode.Loop)
					time = first.time + Mathf.Repeat(time - first.time, span);
				else if (postWrapMode == WrapMode.PingPong)
					time = first.time + Mathf.PingPong(time - first.time, span);
				else
					return last.value;
			}
			for (int i = 0; i < m_Keys.Length - 1; i++)
			{
				Keyframe k0 = m_Keys[i];
				Keyframe k1 = m_Keys[i + 1];
				if (time > k1.time)
					continue;
				float dt = k1.time - k0.time;
				if (dt <= 0f)
					return k1.value;
				float t = (time - k0.time) / dt;
				return Mathf.Lerp(k0.value, k1.value, t * t * (3f - 2f * t));
			}
			return last.value;
		}
	}
}
