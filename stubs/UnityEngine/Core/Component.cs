// Stand-in for the Unity engine: UnityEngine.Component, a part attached to a GameObject.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject m_GameObject;
		[NonSerialized] internal bool m_Awoken;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject != null ? m_GameObject.transform : null; }
		}

		public override string name
		{
			get { return m_GameObject != null ? m_GameObject.name : base.name; }
			set
			{
				if (m_GameObject != null)
					m_GameObject.name = value;
				else
					base.name = value;
			}
		}

		public bool CompareTag(string tag)
		{
			return m_GameObject.CompareTag(tag);
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return m_GameObject.GetComponent(type);
		}

		public T GetComponentInChildren<T>()
		{
			return m_GameObject.GetComponentInChildren<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return m_GameObject.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_GameObject.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return m_GameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName, object value)
		{
			m_GameObject.SendMessage(methodName, value);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			m_GameObject.SendMessage(methodName, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			m_GameObject.SendMessage(methodName, value, options);
		}
	}
}
