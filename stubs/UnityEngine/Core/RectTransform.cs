// Stand-in for the Unity engine: UnityEngine.RectTransform, the rectangle of a UI element.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Keeps anchors, size delta and pivot as plain fields and works out rect, anchored position
	/// and offsets from them and the parent's rect on every read, so a change to the parent shows
	/// at once.
	/// </summary>
	public sealed class RectTransform : Transform
	{
		internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
		internal Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
		internal Vector2 m_SizeDelta = new Vector2(100f, 100f);
		internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

		public Vector2 anchorMin
		{
			get { return m_AnchorMin; }
			set { m_AnchorMin = value; }
		}

		public Vector2 anchorMax
		{
			get { return m_AnchorMax; }
			set { m_AnchorMax = value; }
		}

		public Vector2 sizeDelta
		{
			get { return m_SizeDelta; }
			set { m_SizeDelta = value; }
		}

		public Vector2 pivot
		{
			get { return m_Pivot; }
			set { m_Pivot = value; }
		}

		// the size of the parent's rectangle (Unity's default canvas size where there is no RectTransform parent)
		Rect ParentRect
		{
			get
			{
				RectTransform p = m_Parent as RectTransform;
				return p != null ? p.rect : new Rect(0f, 0f, Screen.width, Screen.height);
			}
		}

		Vector2 AnchorReference
		{
			get
			{
				Rect pr = ParentRect;
				Vector2 a = new Vector2(Mathf.Lerp(m_AnchorMin.x, m_AnchorMax.x, m_Pivot.x), Mathf.Lerp(m_AnchorMin.y, m_AnchorMax.y, m_Pivot.y));
				return new Vector2(pr.x + pr.width * a.x, pr.y + pr.height * a.y);
			}
		}

		public Vector2 anchoredPosition
		{
			get
			{
				Vector2 r = AnchorReference;
				return new Vector2(m_LocalPosition.x - r.x, m_LocalPosition.y - r.y);
			}
			set
			{
				Vector2 r = AnchorReference;
				m_LocalPosition = new Vector3(value.x + r.x, value.y + r.y, m_LocalPosition.z);
			}
		}

		public Vector3 anchoredPosition3D
		{
			get
			{
				Vector2 a = anchoredPosition;
				return new Vector3(a.x, a.y, m_LocalPosition.z);
			}
			set
			{
				anchoredPosition = new Vector2(value.x, value.y);
				m_LocalPosition.z = value.z;
			}
		}

		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot); }
			set
			{
				Vector2 offset = value - offsetMin;
				m_SizeDelta -= offset;
				anchoredPosition += Vector2.Scale(offset, Vector2.one - m_Pivot);
			}
		}

		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot); }
			set
			{
				Vector2 offset = value - offsetMax;
				m_SizeDelta += offset;
				anchoredPosition += Vector2.Scale(offset, m_Pivot);
			}
		}

		public Rect rect
		{
			get
			{
				Rect pr = ParentRect;
				float w = pr.width * (m_AnchorMax.x - m_AnchorMin.x) + m_SizeDelta.x;
				float h = pr.height * (m_AnchorMax.y - m_AnchorMin.y) + m_SizeDelta.y;
				return new Rect(-m_Pivot.x * w, -m_Pivot.y * h, w, h);
			}
		}
	}
}
