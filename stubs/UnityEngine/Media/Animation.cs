// Stand-in for the Unity engine: Animation, AnimationClip, AnimationState, Animator and
// RuntimeAnimatorController. No pose is animated, but a clip plays for its length, once, at its state's speed
// (scaled time), and fires the events it carries as it passes their times, calling the function of each event on
// the scripts of the object (as SendMessage, with the event's int, float or string parameter). The clips of a
// model come from its data file in the game's resources, Resources/<path>.json beside the program: a list of
// clips, each {"name", "length", "events": [{"time", "functionName", "intParameter" | "floatParameter" |
// "stringParameter"}]}. Any other clip is blank (length 0, no events).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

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
		static readonly Dictionary<string, AnimationClip[]> s_Models = new Dictionary<string, AnimationClip[]>();

		internal float m_Length;
		internal List<ClipEvent> m_Events = new List<ClipEvent>();

		public float length
		{
			get { return m_Length; }
		}

		internal sealed class ClipEvent
		{
			internal float time;
			internal string functionName;
			internal int intParameter;
			internal float floatParameter;
			internal string stringParameter;
		}

		// the clips of the model at path (Resources.LoadAll), read once from its data file
		internal static AnimationClip[] LoadModel(string path)
		{
			AnimationClip[] clips;
			if (s_Models.TryGetValue(path, out clips))
				return clips;
			List<AnimationClip> list = new List<AnimationClip>();
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (File.Exists(file))
			{
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
				{
					foreach (JsonElement c in doc.RootElement.EnumerateArray())
					{
						AnimationClip clip = new AnimationClip();
						clip.name = c.GetProperty("name").GetString();
						clip.m_Length = c.GetProperty("length").GetSingle();
						JsonElement events;
						if (c.TryGetProperty("events", out events))
						{
							foreach (JsonElement e in events.EnumerateArray())
							{
								ClipEvent ev = new ClipEvent();
								ev.time = e.GetProperty("time").GetSingle();
								ev.functionName = e.GetProperty("functionName").GetString();
								JsonElement p;
								if (e.TryGetProperty("intParameter", out p))
									ev.intParameter = p.GetInt32();
								if (e.TryGetProperty("floatParameter", out p))
									ev.floatParameter = p.GetSingle();
								if (e.TryGetProperty("stringParameter", out p))
									ev.stringParameter = p.GetString();
								clip.m_Events.Add(ev);
							}
						}
						list.Add(clip);
					}
				}
			}
			clips = list.ToArray();
			s_Models[path] = clips;
			return clips;
		}
	}

	public class AnimationState
	{
		public string name { get; set; }

		public float speed { get; set; } = 1f;

		internal AnimationClip m_Clip;
		internal float m_Time;
		internal float m_Fired;
	}

	public class Animation : Behaviour, IEnumerable
	{
		// the animations playing a clip, advanced once a frame after the scripts' Update
		static readonly List<Animation> s_Playing = new List<Animation>();

		Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		Dictionary<string, AnimationClip> m_Clips = new Dictionary<string, AnimationClip>();
		AnimationState m_Current;

		public AnimationClip clip { get; set; }

		public bool isPlaying
		{
			get { return m_Current != null; }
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
			this[newName].m_Clip = clip;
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

		// no blending: the clip plays from where its state is (from the start once it has stopped)
		public void CrossFade(string animation, float fadeLength)
		{
			AnimationState state = this[animation];
			if (state.m_Clip != null)
				Begin(state, m_Current == state ? state.m_Time : 0f);
		}

		public bool Play()
		{
			if (clip == null)
				return false;
			AnimationState state = this[clip.name];
			state.m_Clip = clip;
			Begin(state, 0f);
			return true;
		}

		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state.m_Clip == null)
				return false;
			Begin(state, 0f);
			return true;
		}

		public void Stop()
		{
			m_Current = null;
		}

		public void Stop(string name)
		{
			if (m_Current != null && m_Current.name == name)
				m_Current = null;
		}

		public IEnumerator GetEnumerator()
		{
			return m_States.Values.GetEnumerator();
		}

		void Begin(AnimationState state, float time)
		{
			state.m_Time = time;
			state.m_Fired = time > 0f ? time : -1f;
			m_Current = state;
			if (!s_Playing.Contains(this))
				s_Playing.Add(this);
		}

		// one frame of every playing animation of an active object: the time passes at the state's speed, the events
		// passed are fired in order, and the clip stops at its end
		internal static void AdvanceAll(float deltaTime)
		{
			foreach (Animation animation in s_Playing.ToArray())
			{
				if (animation.m_Destroyed || animation.m_Current == null)
				{
					s_Playing.Remove(animation);
					continue;
				}
				if (animation.isActiveAndEnabled)
					animation.Advance(deltaTime);
			}
		}

		void Advance(float deltaTime)
		{
			AnimationState state = m_Current;
			state.m_Time = Mathf.Min(state.m_Time + deltaTime * state.speed, state.m_Clip.length);
			foreach (AnimationClip.ClipEvent e in state.m_Clip.m_Events)
			{
				if (e.time > state.m_Fired && e.time <= state.m_Time)
				{
					Fire(e);
					if (m_Current != state || m_Destroyed)
						return;
				}
			}
			state.m_Fired = state.m_Time;
			if (state.m_Time >= state.m_Clip.length)
				m_Current = null;
		}

		void Fire(AnimationClip.ClipEvent e)
		{
			bool received = false;
			foreach (Component c in m_GameObject.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed)
					continue;
				MethodInfo m = PlayerLoop.FindMethod(mb.GetType(), e.functionName, 1) ?? PlayerLoop.FindMethod(mb.GetType(), e.functionName, 0);
				if (m == null)
					continue;
				received = true;
				object[] args = null;
				if (m.GetParameters().Length == 1)
				{
					Type type = m.GetParameters()[0].ParameterType;
					args = new object[] { type == typeof(string) ? e.stringParameter : type == typeof(float) ? (object)e.floatParameter : e.intParameter };
				}
				try
				{
					m.Invoke(mb, args);
				}
				catch (TargetInvocationException ex)
				{
					Debug.LogException(ex.InnerException);
				}
			}
			if (!received)
				Debug.LogError("AnimationEvent '" + e.functionName + "' on animation '" + m_Current.name + "' has no receiver!");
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
