// Stand-in for the Unity engine: colliders, Bounds, RaycastHit and Physics. There is no physics scene:
// a collider's bounds sit on its transform with no size, and a raycast hits nothing.
namespace UnityEngine
{
	public struct Bounds
	{
		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			extents = size * 0.5f;
		}

		public Vector3 center { get; set; }

		public Vector3 extents { get; set; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }

		public Transform transform { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		public Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public class BoxCollider : Collider
	{
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }

		public float height { get; set; } = 2f;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}
}
