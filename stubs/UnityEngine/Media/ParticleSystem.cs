// Stand-in for the Unity engine: ParticleSystem and its emission module. It keeps its settings and its
// play / pause state; no particle is made.
namespace UnityEngine
{
	/// <summary>
	/// Play, Pause and Stop only set the two flags read by isPlaying and isPaused;
	/// Play(withChildren) ignores its argument.
	/// </summary>
	public class ParticleSystem : Component
	{
		public struct EmissionModule
		{
			ParticleSystem m_ParticleSystem;

			internal EmissionModule(ParticleSystem particleSystem)
			{
				m_ParticleSystem = particleSystem;
			}

			public bool enabled
			{
				get { return m_ParticleSystem.m_EmissionEnabled; }
				set { m_ParticleSystem.m_EmissionEnabled = value; }
			}
		}

		bool m_EmissionEnabled = true;
		bool m_Playing;
		bool m_Paused;

		public Color startColor { get; set; } = Color.white;

		public float startRotation { get; set; }

		public float startSize { get; set; } = 1f;

		public float startLifetime { get; set; } = 5f;

		public bool loop { get; set; } = true;

		public float time { get; set; }

		public bool isPlaying
		{
			get { return m_Playing; }
		}

		public bool isPaused
		{
			get { return m_Paused; }
		}

		public EmissionModule emission
		{
			get { return new EmissionModule(this); }
		}

		public void Play()
		{
			m_Playing = true;
			m_Paused = false;
		}

		public void Play(bool withChildren)
		{
			Play();
		}

		public void Pause()
		{
			m_Playing = false;
			m_Paused = true;
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
		}

		public void Clear()
		{
		}

		public void Clear(bool withChildren)
		{
		}
	}
}
