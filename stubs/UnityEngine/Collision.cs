// Stand-in for the game engine (UnityEngine): what OnCollisionEnter receives, the other side.
namespace UnityEngine
{
	public class Collision
	{
		internal Collision(Collider other, Vector3 relativeVelocity)
		{
			collider = other;
			this.relativeVelocity = relativeVelocity;
		}

		public Collider collider { get; }
		public Vector3 relativeVelocity { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}
}
