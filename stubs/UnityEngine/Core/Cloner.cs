// Stand-in for the Unity engine: the copy that Object.Instantiate makes. A GameObject is copied with its whole tree;
// each component's serialized fields are copied as Unity copies them (public or [SerializeField] fields of the
// script types, all fields of the engine's own types; not static, readonly or [NonSerialized]; references to
// objects inside the copied tree point at their copies; lists, arrays and [Serializable] classes are copied;
// dictionaries, delegates and other types keep what the new instance's constructor gave them).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Transform TransformOf(Object o)
		{
			GameObject go = o as GameObject;
			if (go != null)
				return go.m_Transform;
			Component c = o as Component;
			return c != null ? c.transform : null;
		}

		internal static Object Clone(Object original)
		{
			if (ReferenceEquals(original, null))
				throw new ArgumentException("The Object you want to instantiate is null.");
			Transform source = TransformOf(original);
			if (source == null)
			{
				Object copy = original.CloneMemberwise();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CreateTree(source, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				Component from = pair.Key as Component;
				// Unity also runs OnBeforeSerialize and OnAfterDeserialize on a component that
				// implements ISerializationCallbackReceiver. Here CopyFields is called on
				// components directly, so only nested [Serializable] objects get those calls.
				if (from != null)
					CopyFields(from, pair.Value, from.GetType(), map, 0);
			}
			root.name = source.m_GameObject.name + "(Clone)";

			// the copy is a root object, placed where the original is in the world
			Transform t = root.m_Transform;
			if (source.m_Parent != null)
			{
				t.m_LocalPosition = source.position;
				t.m_LocalRotation = source.rotation;
			}
			if (root.activeInHierarchy)
				PlayerLoop.ActivateTree(root);

			Component originalComponent = original as Component;
			return originalComponent != null ? map[originalComponent] : root;
		}

		static GameObject CreateTree(Transform source, Dictionary<Object, Object> map)
		{
			GameObject from = source.m_GameObject;
			Transform t = (Transform)Activator.CreateInstance(source.GetType(), true);
			GameObject go = new GameObject(from.name, t);
			go.m_ActiveSelf = from.m_ActiveSelf;
			go.m_Tag = from.m_Tag;
			go.m_Layer = from.m_Layer;
			map[from] = go;
			map[source] = t;
			foreach (Component c in from.m_Components)
			{
				if (c == source || c.m_Destroyed)
					continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				Behaviour b = c as Behaviour;
				if (b != null)
					((Behaviour)copy).m_Enabled = b.m_Enabled;
				MonoBehaviour mb = copy as MonoBehaviour;
				if (mb != null)
					PlayerLoop.RegisterBehaviour(mb);
				map[c] = copy;
			}
			foreach (Transform child in source.m_Children)
			{
				GameObject childCopy = CreateTree(child, map);
				childCopy.m_Transform.m_Parent = t;
				t.m_Children.Add(childCopy.m_Transform);
			}
			return go;
		}

		static bool IsEngineType(Type t)
		{
			return t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
		}

		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				bool engine = IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
						continue;
					object value;
					if (TryCopy(f.GetValue(from), f.FieldType, map, depth, out value))
						f.SetValue(to, value);
				}
			}
		}

		static bool IsCopyable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal))
				return true;
			if (typeof(Object).IsAssignableFrom(t))
				return true;
			if (typeof(Delegate).IsAssignableFrom(t))
				return false;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && IsCopyable(t.GetElementType());
			if (t.IsGenericType)
				return t.GetGenericTypeDefinition() == typeof(List<>) && IsCopyable(t.GetGenericArguments()[0]);
			// Any struct is copied whole here, private fields included. Unity copies a custom
			// struct only if it is [Serializable], and then only its serialized fields.
			if (t.IsValueType)
				return true;
			if (t.Namespace != null && t.Namespace.StartsWith("System"))
				return false;
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface;
		}

		static bool TryCopy(object value, Type declared, Dictionary<Object, Object> map, int depth, out object copy)
		{
			copy = null;
			if (!IsCopyable(declared) || depth > 10)
				return false;
			if (value == null)
				return true;
			Object o = value as Object;
			if (o != null)
			{
				Object mapped;
				copy = map.TryGetValue(o, out mapped) ? mapped : o;
				return true;
			}
			Type type = value.GetType();
			if (type.IsValueType || value is string)
			{
				copy = value;
				return true;
			}
			if (type.IsArray)
			{
				Array src = (Array)value;
				Array dst = Array.CreateInstance(type.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++)
				{
					object item;
					TryCopy(src.GetValue(i), type.GetElementType(), map, depth + 1, out item);
					dst.SetValue(item, i);
				}
				copy = dst;
				return true;
			}
			if (value is IList)
			{
				Type element = type.GetGenericArguments()[0];
				IList dst = (IList)Activator.CreateInstance(type);
				foreach (object v in (IList)value)
				{
					object item;
					TryCopy(v, element, map, depth + 1, out item);
					dst.Add(item);
				}
				copy = dst;
				return true;
			}
			if (!IsCopyable(type))
				return false;
			ISerializationCallbackReceiver receiver = value as ISerializationCallbackReceiver;
			if (receiver != null)
				receiver.OnBeforeSerialize();
			object obj;
			try
			{
				obj = Activator.CreateInstance(type, true);
			}
			catch (MissingMethodException)
			{
				obj = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			}
			CopyFields(value, obj, type, map, depth + 1);
			receiver = obj as ISerializationCallbackReceiver;
			if (receiver != null)
				receiver.OnAfterDeserialize();
			copy = obj;
			return true;
		}
	}
}
