// Stand-in for the Unity engine: UnityEngine.UI.Image. It holds its sprite and fill; nothing is drawn.
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		Sprite m_Sprite;
		float m_FillAmount = 1f;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}

		public virtual void SetNativeSize()
		{
		}
	}
}
