// Stand-in for the game engine (UnityEngine): colliders are boxes in world space (position plus
// center, lossy scale times size; rotation is ignored).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// The Rigidbody on this object or the nearest parent.
		public Rigidbody attachedRigidbody
		{
			get { return owner.GetComponentInParent<Rigidbody>(); }
		}

		internal virtual Bounds WorldBounds()
		{
			Transform t = transform;
			Vector3 s = t.lossyScale;
			return new Bounds(t.position, new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Bounds WorldBounds()
		{
			Transform t = transform;
			Vector3 s = t.lossyScale;
			Vector3 extent = new Vector3(System.Math.Abs(s.x * size.x), System.Math.Abs(s.y * size.y), System.Math.Abs(s.z * size.z));
			return new Bounds(t.position + Vector3.Scale(s, center), extent);
		}
	}
}
