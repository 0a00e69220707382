// Stand-in for the Unity engine: UnityEngine.Transform, position, rotation, scale and the parent/child hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps local position, rotation and scale with a parent link and a child list, and works out
	/// every world value by walking up the parents on each read. SetParent records the world values
	/// before it relinks, so it can restore them.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Vector3 m_LocalPosition = Vector3.zero;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;
		[NonSerialized] internal Transform m_Parent;
		[NonSerialized] internal List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return m_Parent != null ? m_Parent.TransformPoint(m_LocalPosition) : m_LocalPosition; }
			set { m_LocalPosition = m_Parent != null ? m_Parent.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation
		{
			get { return m_Parent != null ? m_Parent.rotation * m_LocalRotation : m_LocalRotation; }
			set { m_LocalRotation = m_Parent != null ? Quaternion.Inverse(m_Parent.rotation) * value : value; }
		}

		public Vector3 lossyScale
		{
			get { return m_Parent != null ? Vector3.Scale(m_Parent.lossyScale, m_LocalScale) : m_LocalScale; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
			set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(m_LocalPosition, m_LocalRotation, m_LocalScale);
				return m_Parent != null ? m_Parent.localToWorldMatrix * local : local;
			}
		}

		internal Vector3 TransformPoint(Vector3 position)
		{
			Vector3 v = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, position);
			return m_Parent != null ? m_Parent.TransformPoint(v) : v;
		}

		internal Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 v = m_Parent != null ? m_Parent.InverseTransformPoint(position) : position;
			v = Quaternion.Inverse(m_LocalRotation) * (v - m_LocalPosition);
			return new Vector3(Divide(v.x, m_LocalScale.x), Divide(v.y, m_LocalScale.y), Divide(v.z, m_LocalScale.z));
		}

		static float Divide(float a, float b)
		{
			return b != 0f ? a / b : 0f;
		}

		public void Rotate(Vector3 eulers)
		{
			m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle));
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir != Vector3.zero)
				rotation = Quaternion.LookRotation(dir);
		}

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.m_Parent != null)
					t = t.m_Parent;
				return t;
			}
		}

		public int childCount
		{
			get { return m_Children.Count; }
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == m_Parent)
				return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			bool before = m_GameObject.activeInHierarchy;
			if (m_Parent != null)
				m_Parent.m_Children.Remove(this);
			if (parent == null)
				m_GameObject.m_DontDestroyOnLoad = root.m_GameObject.m_DontDestroyOnLoad;
			m_Parent = parent;
			if (parent != null)
				parent.m_Children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = parent != null ? parent.lossyScale : Vector3.one;
				m_LocalScale = new Vector3(Divide(scale.x, ps.x), Divide(scale.y, ps.y), Divide(scale.z, ps.z));
			}
			if (before != m_GameObject.activeInHierarchy)
				PlayerLoop.OnActiveInHierarchyChanged(m_GameObject, !before);
		}

		public Transform GetChild(int index)
		{
			return m_Children[index];
		}

		/// <summary>
		/// Root objects always give 0 here and SetSiblingIndex ignores them, unlike Unity, which
		/// orders the root objects of a scene.
		/// </summary>
		public int GetSiblingIndex()
		{
			return m_Parent != null ? m_Parent.m_Children.IndexOf(this) : 0;
		}

		public void SetSiblingIndex(int index)
		{
			if (m_Parent == null)
				return;
			List<Transform> siblings = m_Parent.m_Children;
			siblings.Remove(this);
			siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
		}

		public void SetAsFirstSibling()
		{
			SetSiblingIndex(0);
		}

		public void SetAsLastSibling()
		{
			SetSiblingIndex(int.MaxValue);
		}

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t.m_Children)
				{
					if (child.m_GameObject.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string n)
		{
			return Find(n);
		}

		/// <summary>
		/// Enumerates a copy of the children, so changes made during a foreach are not seen, unlike
		/// Unity's enumerator, which reads the children by index as it goes.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return m_Children.ToArray().GetEnumerator();
		}
	}
}
