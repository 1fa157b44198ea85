// Stand-in for Unity's physics components and Physics (UnityEngine), written for this game: they keep their values;
// no physics runs, no collision happens by itself and a ray cast finds nothing.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool useGravity { get; set; } = true;
		public bool freezeRotation { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public Vector3 velocity { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }
		public override Bounds bounds { get { return new Bounds(transform.position + transform.rotation * center, size); } }
	}

	public class SphereCollider : Collider
	{
		public float radius { get; set; } = 0.5f;
	}

	public class MeshCollider : Collider
	{
	}

	// Move and SimpleMove move the object by the motion asked, with nothing in the way.
	public class CharacterController : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public float stepOffset { get; set; } = 0.3f;
		public float slopeLimit { get; set; } = 45f;
		public Vector3 velocity { get; private set; }

		public CollisionFlags Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
			velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
			return CollisionFlags.None;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
	}
}
