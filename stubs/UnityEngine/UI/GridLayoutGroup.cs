// Stand-in for the Unity engine: UnityEngine.UI.LayoutGroup and GridLayoutGroup. They keep their settings;
// children are not laid out.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// Setters only store their values, unlike Unity, whose setters mark the layout for rebuild.
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	public abstract class LayoutGroup : UIBehaviour
	{
		protected RectOffset m_Padding = new RectOffset();
		protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;

		public RectOffset padding
		{
			get { return m_Padding; }
			set { m_Padding = value; }
		}

		public TextAnchor childAlignment
		{
			get { return m_ChildAlignment; }
			set { m_ChildAlignment = value; }
		}
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public enum Corner
		{
			UpperLeft,
			UpperRight,
			LowerLeft,
			LowerRight
		}

		public enum Axis
		{
			Horizontal,
			Vertical
		}

		public enum Constraint
		{
			Flexible,
			FixedColumnCount,
			FixedRowCount
		}

		Corner m_StartCorner = Corner.UpperLeft;
		Axis m_StartAxis = Axis.Horizontal;
		Vector2 m_CellSize = new Vector2(100f, 100f);
		Vector2 m_Spacing = Vector2.zero;
		Constraint m_Constraint = Constraint.Flexible;
		int m_ConstraintCount = 2;

		public Corner startCorner
		{
			get { return m_StartCorner; }
			set { m_StartCorner = value; }
		}

		public Axis startAxis
		{
			get { return m_StartAxis; }
			set { m_StartAxis = value; }
		}

		public Vector2 cellSize
		{
			get { return m_CellSize; }
			set { m_CellSize = value; }
		}

		public Vector2 spacing
		{
			get { return m_Spacing; }
			set { m_Spacing = value; }
		}

		public Constraint constraint
		{
			get { return m_Constraint; }
			set { m_Constraint = value; }
		}

		public int constraintCount
		{
			get { return m_ConstraintCount; }
			set { m_ConstraintCount = Mathf.Max(1, value); }
		}
	}
}
