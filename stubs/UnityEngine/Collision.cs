// Stand-in for the game engine (UnityEngine): what OnCollisionEnter receives, the other side.
namespace UnityEngine
{
	public class Collision
	{
		internal Collision(Collider other)
		{
			collider = other;
		}

		public Collider collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}
}
