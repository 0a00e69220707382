// Stand-in for the Unity engine: Animation, AnimationClip, AnimationState, Animator and
// RuntimeAnimatorController. Nothing is animated: clips are blank and nothing is ever playing.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Once = 1,
		Loop = 2,
		PingPong = 4,
		Default = 0,
		ClampForever = 8,
		Clamp = 1
	}

	public class AnimationClip : Object
	{
		public float length
		{
			get { return 0f; }
		}
	}

	public class AnimationState
	{
		public string name { get; set; }

		public float speed { get; set; } = 1f;
	}

	public class Animation : Behaviour, IEnumerable
	{
		Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		Dictionary<string, AnimationClip> m_Clips = new Dictionary<string, AnimationClip>();

		public AnimationClip clip { get; set; }

		public bool isPlaying
		{
			get { return false; }
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!m_States.TryGetValue(name, out state))
				{
					state = new AnimationState();
					state.name = name;
					m_States[name] = state;
				}
				return state;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			m_Clips[newName] = clip;
			this[newName].name = newName;
		}

		// Scenes bring no clips to the stand-in, so a name that was never added gives a blank clip.
		public AnimationClip GetClip(string name)
		{
			AnimationClip clip;
			if (m_Clips.TryGetValue(name, out clip))
				return clip;
			clip = new AnimationClip();
			clip.name = name;
			return clip;
		}

		public void CrossFade(string animation, float fadeLength)
		{
		}

		public bool Play()
		{
			return false;
		}

		public bool Play(string animation)
		{
			return false;
		}

		public void Stop()
		{
		}

		public void Stop(string name)
		{
		}

		public IEnumerator GetEnumerator()
		{
			return m_States.Values.GetEnumerator();
		}
	}

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
	}

	public class Animator : Behaviour
	{
		public float speed { get; set; } = 1f;

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
	}
}
