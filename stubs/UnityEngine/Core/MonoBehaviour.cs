// Stand-in for the Unity engine: UnityEngine.MonoBehaviour, the base of scripts, with coroutines.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_Started;
		[NonSerialized] internal bool m_OnEnableCalled;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Coroutines.Start(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			// Only parameterless methods are found, and there is no StartCoroutine(string, object)
			// overload for passing an argument as Unity has.
			MethodInfo method = PlayerLoop.FindMethod(GetType(), methodName, 0);
			if (method == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Coroutines.Start(this, (IEnumerator)method.Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Coroutines.Stop(this, c => c.m_MethodName == methodName);
		}

		public void StopCoroutine(Coroutine routine)
		{
			Coroutines.Stop(this, c => c == routine);
		}

		public void StopAllCoroutines()
		{
			Coroutines.Stop(this, c => true);
		}
	}
}
