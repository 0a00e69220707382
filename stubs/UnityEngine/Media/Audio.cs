// Stand-in for the Unity engine: AudioSource, AudioClip, AudioListener and the audio filters. They keep
// their settings; no sound is played, so a source is never playing.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		float m_Volume = 1f;

		public AudioClip clip { get; set; }

		public float volume
		{
			get { return m_Volume; }
			set { m_Volume = Mathf.Clamp01(value); }
		}

		public bool loop { get; set; }

		public bool mute { get; set; }

		public bool isPlaying
		{
			get { return false; }
		}

		public void Play()
		{
		}

		public void Stop()
		{
		}
	}

	public class AudioListener : Behaviour
	{
	}

	public class AudioLowPassFilter : Behaviour
	{
		public float cutoffFrequency { get; set; } = 5000f;
	}

	public class AudioHighPassFilter : Behaviour
	{
		public float cutoffFrequency { get; set; } = 5000f;
	}
}
