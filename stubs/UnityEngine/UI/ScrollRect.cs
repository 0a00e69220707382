// Stand-in for the Unity engine: UnityEngine.UI.ScrollRect. It keeps its settings and takes the drag events
// handed to it; no layout is computed.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		bool m_Horizontal = true;
		Scrollbar m_HorizontalScrollbar;

		public bool horizontal
		{
			get { return m_Horizontal; }
			set { m_Horizontal = value; }
		}

		public Scrollbar horizontalScrollbar
		{
			get { return m_HorizontalScrollbar; }
			set { m_HorizontalScrollbar = value; }
		}

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
		}

		public virtual void OnEndDrag(PointerEventData eventData)
		{
		}
	}
}
