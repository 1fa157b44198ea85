// Stand-in for Unity's Collision and ContactPoint (UnityEngine), written for this game: what a collision message carries.
// No collision happens by itself here; whoever makes one builds it with these constructors.
namespace UnityEngine
{
	public class Collision
	{
		public Collision(GameObject gameObject, params ContactPoint[] contacts) { this.gameObject = gameObject; this.contacts = contacts; }

		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject != null ? gameObject.transform : null; } }
		public ContactPoint[] contacts { get; private set; }
	}

	public struct ContactPoint
	{
		public ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider) { this.point = point; this.normal = normal; this.thisCollider = thisCollider; }

		public Vector3 point { get; private set; }
		public Vector3 normal { get; private set; }
		public Collider thisCollider { get; private set; }
	}
}
