// Stand-in for the Unity engine: Renderer and its kinds (mesh, skinned mesh, line, trail). They keep their
// materials; nothing is drawn. A renderer with no material gets a blank one (of the default shader) when asked, as an
// instance would.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] m_Materials;

		public bool enabled { get; set; } = true;

		public Material sharedMaterial
		{
			get { return materials.Length > 0 ? m_Materials[0] : null; }
			set { m_Materials = new Material[] { value }; }
		}

		public Material material
		{
			get { return sharedMaterial; }
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			get
			{
				if (m_Materials == null)
					m_Materials = new Material[] { new Material(Shader.Find("Standard")) };
				return m_Materials;
			}
			set { m_Materials = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform rootBone { get; set; }
	}

	public class LineRenderer : Renderer
	{
		public void SetColors(Color start, Color end)
		{
		}
	}

	public class TrailRenderer : Renderer
	{
		public void Clear()
		{
		}
	}

	public class ParticleSystemRenderer : Renderer
	{
	}
}
