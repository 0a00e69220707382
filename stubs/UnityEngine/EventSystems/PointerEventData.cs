// Stand-in for the Unity engine: UnityEngine.EventSystems.PointerEventData.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 delta { get; set; }
	}
}
