// Stand-in for the Unity engine: UnityEngine.UI.Graphic and MaskableGraphic. They hold their colour and
// material; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		protected Color m_Color = Color.white;
		protected Material m_Material;

		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public virtual Material material
		{
			get { return m_Material; }
			set { m_Material = value; }
		}

		public virtual Material materialForRendering
		{
			get { return material; }
		}

		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}
}
