// Stand-in for the Unity engine: UnityEngine.UI.InputField. It holds the text typed into it.
namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		protected string m_Text = "";

		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}
	}
}
