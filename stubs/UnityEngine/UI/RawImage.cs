// Stand-in for the Unity engine: UnityEngine.UI.RawImage. It holds its texture; nothing is drawn.
namespace UnityEngine.UI
{
	public class RawImage : MaskableGraphic
	{
		Texture m_Texture;

		public Texture texture
		{
			get { return m_Texture; }
			set { m_Texture = value; }
		}

		public override Texture mainTexture
		{
			get { return m_Texture; }
		}
	}
}
