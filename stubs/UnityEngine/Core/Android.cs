// Stand-in for the Unity engine: the Java bridge of Android players (AndroidJavaObject, AndroidJavaClass,
// AndroidJavaRunnable, AndroidJNI). There is no Java VM here: a Java class stands in as the .NET class of its full
// name, found in this assembly (the player's own com.unity3d.player.UnityPlayer) or in the AndroidJava assembly (the
// plugins' Java classes, stubs/AndroidJava); the calls are handed to it. A class that neither holds does nothing and
// gives the default value.
using System;
using System.Reflection;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		readonly Type m_Class;
		readonly object m_Object;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_Class = typeof(AndroidJavaObject).Assembly.GetType(className) ?? Type.GetType(className + ", AndroidJava", false);
		}

		// a Java object that a call gave
		AndroidJavaObject(object javaObject)
		{
			m_Class = javaObject.GetType();
			m_Object = javaObject;
		}

		public void Call(string methodName, params object[] args)
		{
			if (m_Object != null)
				Invoke(m_Object, methodName, args);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			return m_Object != null ? Wrap<ReturnType>(Invoke(m_Object, methodName, args)) : default(ReturnType);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Invoke(null, methodName, args);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (m_Class == null)
				return default(FieldType);
			FieldInfo field = m_Class.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
			return field != null ? Wrap<FieldType>(field.GetValue(null)) : default(FieldType);
		}

		public void Dispose()
		{
		}

		object Invoke(object target, string methodName, object[] args)
		{
			if (m_Class == null)
				return null;
			BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
			foreach (MethodInfo m in m_Class.GetMethods(flags))
			{
				if (m.Name == methodName && m.GetParameters().Length == args.Length)
					return m.Invoke(target, args);
			}
			return null;
		}

		static T Wrap<T>(object value)
		{
			if (value != null && typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(value);
			return value is T ? (T)value : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	public class AndroidJNI
	{
		public static int AttachCurrentThread()
		{
			return 0;
		}
	}
}

namespace com.unity3d.player
{
	using UnityEngine;

	// The player's Java class: its activity, and the messages that Java code sends to a scene object by name,
	// delivered on the main thread at the start of the next frame, as the engine does.
	public class UnityPlayer
	{
		public static readonly UnityPlayerActivity currentActivity = new UnityPlayerActivity();

		public static void UnitySendMessage(string gameObjectName, string methodName, string message)
		{
			PlayerLoop.QueueMessage(gameObjectName, methodName, message);
		}
	}

	public class UnityPlayerActivity
	{
		public void runOnUiThread(AndroidJavaRunnable runnable)
		{
			runnable();
		}
	}
}
