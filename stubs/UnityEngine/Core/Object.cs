// Stand-in for the Unity engine: UnityEngine.Object, the base of every engine object.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextID = 1;

		[NonSerialized] int m_InstanceID;
		[NonSerialized] internal bool m_Destroyed;
		[NonSerialized] string m_Name = "";

		public Object()
		{
			m_InstanceID = s_NextID++;
		}

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public HideFlags hideFlags { get; set; }

		// the copy Instantiate makes of an object that is not part of a GameObject (an asset)
		internal Object CloneMemberwise()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_InstanceID = s_NextID++;
			return copy;
		}

		// a blank instance of an asset type (for Resources.Load), built without its constructor where it has no
		// parameterless one
		internal static Object CreateBlank(Type type)
		{
			try
			{
				return (Object)Activator.CreateInstance(type, true);
			}
			catch (MissingMethodException)
			{
				Object o = (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
				o.m_InstanceID = s_NextID++;
				o.m_Name = "";
				return o;
			}
		}

		public int GetInstanceID()
		{
			return m_InstanceID;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (o == null && other != null && !(other is Object))
				return false;
			return this == o;
		}

		public override int GetHashCode()
		{
			return m_InstanceID;
		}

		static bool IsAlive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.m_Destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = ReferenceEquals(x, null);
			bool yNull = ReferenceEquals(y, null);
			if (xNull && yNull)
				return true;
			if (yNull)
				return !IsAlive(x);
			if (xNull)
				return !IsAlive(y);
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return IsAlive(exists);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Cloner.Clone(original);
			Transform t = Cloner.TransformOf(copy);
			if (t != null)
			{
				t.position = position;
				t.rotation = rotation;
			}
			return copy;
		}

		public static void Destroy(Object obj)
		{
			PlayerLoop.QueueDestroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			PlayerLoop.QueueDestroy(obj, t);
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj);
		}

		public static void DestroyObject(Object obj, float t)
		{
			Destroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			PlayerLoop.DestroyNow(obj);
		}

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			// allowDestroyingAssets is ignored here, so assets are destroyed either way; Unity
			// refuses to destroy an asset unless this flag is true.
			PlayerLoop.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Transform t = Cloner.TransformOf(target);
			if (t == null)
				return;
			if (t.m_Parent != null)
			{
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			t.m_GameObject.m_DontDestroyOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in PlayerLoop.FindObjects(type))
				return o;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in PlayerLoop.FindObjects(typeof(T)))
				list.Add((T)o);
			return list.ToArray();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return new List<Object>(PlayerLoop.FindObjects(type)).ToArray();
		}
	}
}
