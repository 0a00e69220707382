// Stand-in for the Unity engine: AnimationCurve and Keyframe. Evaluate is a cubic Hermite curve through the
// keys, as the engine computes it; before the first key the curve holds, after the last the post wrap mode
// applies.
namespace UnityEngine
{
	public struct Keyframe
	{
		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
			inTangent = 0f;
			outTangent = 0f;
		}

		public float time { get; set; }

		public float value { get; set; }

		public float inTangent { get; set; }

		public float outTangent { get; set; }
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
				float t2 = t * t;
				float t3 = t2 * t;
				return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * dt * k0.outTangent
					+ (-2f * t3 + 3f * t2) * k1.value + (t3 - t2) * dt * k1.inTangent;
			}
			return last.value;
		}
	}
}
