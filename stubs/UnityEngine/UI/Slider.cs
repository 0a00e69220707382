// Stand-in for the Unity engine: UnityEngine.UI.Slider. It holds its value within its range.
namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		float m_MinValue = 0f;
		float m_MaxValue = 1f;
		protected float m_Value;

		public virtual float value
		{
			get { return m_Value; }
			set { m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); }
		}
	}
}
