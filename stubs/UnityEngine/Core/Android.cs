// Stand-in for the Unity engine: the Java bridge of Android players (AndroidJavaObject, AndroidJavaClass,
// AndroidJavaRunnable, AndroidJNI). There is no Java VM here: every call does nothing and gives the default value.
using System;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args)
		{
		}

		public void Call(string methodName, params object[] args)
		{
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			return default(ReturnType);
		}

		public void CallStatic(string methodName, params object[] args)
		{
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return default(FieldType);
		}

		public void Dispose()
		{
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
