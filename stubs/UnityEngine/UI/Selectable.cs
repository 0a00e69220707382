// Stand-in for the Unity engine: UnityEngine.UI.Selectable, the base of the clickable controls. It keeps its
// interactable state and its target graphic; the pointer handlers are virtual for the subclasses.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
	{
		public enum Transition
		{
			None,
			ColorTint,
			SpriteSwap,
			Animation
		}

		bool m_Interactable = true;
		Transition m_Transition = Transition.ColorTint;
		Graphic m_TargetGraphic;

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		public Transition transition
		{
			get { return m_Transition; }
			set { m_Transition = value; }
		}

		public Graphic targetGraphic
		{
			get { return m_TargetGraphic; }
			set { m_TargetGraphic = value; }
		}

		public virtual void Select()
		{
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
		}

		public virtual void OnPointerEnter(PointerEventData eventData)
		{
		}

		public virtual void OnPointerExit(PointerEventData eventData)
		{
		}
	}
}
