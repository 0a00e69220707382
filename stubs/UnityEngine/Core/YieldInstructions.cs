// Stand-in for the Unity engine: the values a coroutine yields to wait (Coroutine, WaitForSeconds, WaitForEndOfFrame ...).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	// a running coroutine: a stack of IEnumerators (nested ones pushed on top) and what the top one waits for
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal string m_MethodName;
		internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal int m_ResumeFrame;
		internal float m_ResumeTime;
		internal bool m_Done;

		internal Coroutine()
		{
		}

		// true when the coroutine may go on (in the update phase; the end-of-frame phase handles WaitForEndOfFrame)
		internal bool IsReady(bool endOfFrame)
		{
			if (m_Wait is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame)
				return false;
			if (Time.frameCount < m_ResumeFrame)
				return false;
			if (m_Wait is WaitForSeconds)
				return Time.time >= m_ResumeTime;
			Coroutine child = m_Wait as Coroutine;
			if (child != null)
				return child.m_Done;
			CustomYieldInstruction custom = m_Wait as CustomYieldInstruction;
			if (custom != null)
				return !custom.keepWaiting;
			return true;
		}

		// runs the coroutine until it yields something to wait for, or ends
		internal void Resume()
		{
			while (!m_Done)
			{
				IEnumerator top = m_Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					m_Done = true;
					break;
				}
				if (!more)
				{
					m_Stack.Pop();
					if (m_Stack.Count == 0)
						m_Done = true;
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null)
				{
					m_Stack.Push(nested);
					continue;
				}
				m_Wait = y;
				m_ResumeFrame = Time.frameCount + 1;
				WaitForSeconds seconds = y as WaitForSeconds;
				if (seconds != null)
					m_ResumeTime = Time.time + seconds.m_Seconds;
				break;
			}
		}
	}

	internal static class Coroutines
	{
		internal static readonly List<Coroutine> s_Running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
				return null;
			if (!owner.gameObject.activeInHierarchy || owner.gameObject.m_IsAsset)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.m_Owner = owner;
			c.m_MethodName = methodName;
			c.m_Stack.Push(routine);
			s_Running.Add(c);
			c.Resume();
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in s_Running)
			{
				if (ReferenceEquals(c.m_Owner, owner) && match(c))
					c.m_Done = true;
			}
		}

		// resumes every coroutine that is ready, in the update phase or at the end of the frame
		internal static void Step(bool endOfFrame)
		{
			foreach (Coroutine c in s_Running.ToArray())
			{
				if (c.m_Done)
					continue;
				if (c.m_Owner.m_Destroyed)
				{
					c.m_Done = true;
					continue;
				}
				if (c.IsReady(endOfFrame))
					c.Resume();
			}
			s_Running.RemoveAll(c => c.m_Done);
		}
	}
}
