// Stand-in for the Unity engine: TextAnchor, where text or layout children sit in their rectangle.
namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}
}
