// Stand-in for the Unity engine: NavMesh, NavMeshPath, NavMeshHit and NavMeshObstacle. No navigation mesh
// is baked here, so the mesh acts as an open floor on the ground plane (y = 0): a sample lands straight
// below the point and a path is the straight line between its ends.
namespace UnityEngine
{
	public enum NavMeshObstacleShape
	{
		Capsule,
		Box
	}

	public struct NavMeshHit
	{
		public Vector3 position { get; set; }
	}

	public sealed class NavMeshPath
	{
		internal Vector3[] m_Corners = new Vector3[0];

		public Vector3[] corners
		{
			get { return m_Corners; }
		}

		public void ClearCorners()
		{
			m_Corners = new Vector3[0];
		}
	}

	public static class NavMesh
	{
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit();
			if (Mathf.Abs(sourcePosition.y) > maxDistance)
				return false;
			hit.position = new Vector3(sourcePosition.x, 0f, sourcePosition.z);
			return true;
		}

		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
		{
			path.m_Corners = new Vector3[] { sourcePosition, targetPosition };
			return true;
		}
	}

	public class NavMeshObstacle : Behaviour
	{
		public NavMeshObstacleShape shape { get; set; }

		public float radius { get; set; } = 0.5f;

		public bool carving { get; set; }

		public float carvingMoveThreshold { get; set; } = 0.1f;

		public bool carveOnlyStationary { get; set; } = true;
	}
}
