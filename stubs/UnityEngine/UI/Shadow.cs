// Stand-in for the Unity engine: UnityEngine.UI.Shadow and Outline, text effects that keep their settings.
namespace UnityEngine.UI
{
	public class Shadow : UnityEngine.EventSystems.UIBehaviour
	{
		Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
		Vector2 m_EffectDistance = new Vector2(1f, -1f);
		bool m_UseGraphicAlpha = true;

		public Color effectColor
		{
			get { return m_EffectColor; }
			set { m_EffectColor = value; }
		}

		public Vector2 effectDistance
		{
			get { return m_EffectDistance; }
			set { m_EffectDistance = value; }
		}

		public bool useGraphicAlpha
		{
			get { return m_UseGraphicAlpha; }
			set { m_UseGraphicAlpha = value; }
		}
	}

	public class Outline : Shadow
	{
	}
}
