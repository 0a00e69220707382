// Stand-in for the Unity engine: UnityEngine.UI.ContentSizeFitter.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class ContentSizeFitter : UIBehaviour
	{
		public virtual void SetLayoutHorizontal()
		{
		}
	}
}
