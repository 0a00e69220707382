// Stand-in for the Unity engine: UnityEngine.GameObject, an object of the scene holding a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal Transform m_Transform;
		[NonSerialized] internal List<Component> m_Components = new List<Component>();
		[NonSerialized] internal bool m_ActiveSelf = true;
		[NonSerialized] internal bool m_DontDestroyOnLoad;
		[NonSerialized] internal string m_Tag = "Untagged";
		[NonSerialized] internal int m_Layer;
		// a prefab, outside the scene: no lifecycle message reaches it
		[NonSerialized] internal bool m_IsAsset;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			m_IsAsset = PlayerLoop.s_CreatingAsset;
			m_Transform = new Transform();
			Attach(m_Transform);
			PlayerLoop.Register(this);
		}

		// a GameObject built by Instantiate: its Transform is given by the cloner
		internal GameObject(string name, Transform transform)
		{
			this.name = name;
			m_Transform = transform;
			Attach(m_Transform);
			PlayerLoop.Register(this);
		}

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		/// <summary>
		/// Setting and comparing accept any string here; Unity reports an error for a tag that is
		/// not defined in the project's tag list.
		/// </summary>
		public string tag
		{
			get { return m_Tag; }
			set { m_Tag = value; }
		}

		public int layer
		{
			get { return m_Layer; }
			set { m_Layer = value; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
				{
					if (!t.m_GameObject.m_ActiveSelf)
						return false;
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
				return;
			bool before = activeInHierarchy;
			m_ActiveSelf = value;
			if (before != activeInHierarchy)
				PlayerLoop.OnActiveInHierarchyChanged(this, !before);
		}

		public bool CompareTag(string tag)
		{
			return m_Tag == tag;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(RectTransform))
				return ReplaceTransform();
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			PlayerLoop.OnComponentAdded(c);
			return c;
		}

		// a UI object's Transform is a RectTransform: adding one takes the place of the plain Transform
		RectTransform ReplaceTransform()
		{
			RectTransform rt = m_Transform as RectTransform;
			if (rt != null)
				return rt;
			Transform old = m_Transform;
			rt = new RectTransform();
			rt.m_GameObject = this;
			rt.m_LocalPosition = old.m_LocalPosition;
			rt.m_LocalRotation = old.m_LocalRotation;
			rt.m_LocalScale = old.m_LocalScale;
			rt.m_Parent = old.m_Parent;
			if (old.m_Parent != null)
				old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
			foreach (Transform child in old.m_Children)
			{
				child.m_Parent = rt;
				rt.m_Children.Add(child);
			}
			old.m_Children.Clear();
			old.m_Parent = null;
			old.m_Destroyed = true;
			m_Components[m_Components.IndexOf(old)] = rt;
			m_Transform = rt;
			return rt;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
			{
				if (c is T && !c.m_Destroyed)
					return (T)(object)c;
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
					return c;
			}
			return null;
		}

		void CollectComponents<T>(List<T> list)
		{
			foreach (Component c in m_Components)
			{
				if (c is T && !c.m_Destroyed)
					list.Add((T)(object)c);
			}
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] found = GetComponentsInChildren<T>(includeInactive);
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			CollectInChildren(m_Transform, includeInactive, list);
			return list.ToArray();
		}

		static void CollectInChildren<T>(Transform t, bool includeInactive, List<T> list)
		{
			GameObject go = t.m_GameObject;
			if (!includeInactive && !go.activeInHierarchy)
				return;
			go.CollectComponents(list);
			foreach (Transform child in t.m_Children.ToArray())
				CollectInChildren(child, includeInactive, list);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!PlayerLoop.SendMessageTo(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in PlayerLoop.Subtree(this, false))
				received |= PlayerLoop.SendMessageTo(go, methodName, parameter);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			return PlayerLoop.FindGameObject(name);
		}
	}
}
