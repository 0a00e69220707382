// Stand-in for the Unity engine: UnityEngine.EventSystems.BaseEventData and PointerEventData.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
	}

	public class PointerEventData : BaseEventData
	{
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
	}
}
