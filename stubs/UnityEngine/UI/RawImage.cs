// Stand-in for the Unity engine: UnityEngine.UI.RawImage. Nothing is drawn.
namespace UnityEngine.UI
{
	public class RawImage : MaskableGraphic
	{
	}
}
