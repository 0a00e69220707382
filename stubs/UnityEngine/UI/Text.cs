// Stand-in for the Unity engine: UnityEngine.UI.Text. It holds its string and font settings; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		protected string m_Text = "";

		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}

		public Font font { get; set; }

		public int fontSize { get; set; } = 14;

		public TextAnchor alignment { get; set; }

		// No font is measured: each character counts as half the font size wide.
		public virtual float preferredWidth
		{
			get { return m_Text.Length * fontSize * 0.5f; }
		}
	}
}
