// Stand-in for the Unity engine: UnityEngine.UI.Button.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Button : Selectable, IPointerClickHandler
	{
		public virtual void OnPointerClick(PointerEventData eventData)
		{
		}
	}
}
