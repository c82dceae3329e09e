// Stand-in for the game engine (UnityEngine): colliders are boxes in world space (position plus
// center, lossy scale times size; rotation is ignored).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// The physics step's copy of this collider's body and box, and when it was taken.
		internal long cachedAt = -1;
		internal long cachedBodies;
		internal Rigidbody cachedBody;
		internal Bounds cachedBounds;

		internal override void AfterCloned()
		{
			cachedAt = -1;
			cachedBody = null;
		}

		// The Rigidbody on this object or the nearest parent.
		public Rigidbody attachedRigidbody
		{
			get { return owner.GetComponentInParent<Rigidbody>(); }
		}

		internal virtual Bounds WorldBounds()
		{
			Vector3 p, s;
			transform.GetWorld(out p, out s);
			return new Bounds(p, new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
		}
	}

	public class BoxCollider : Collider
	{
		Vector3 boxCenter = Vector3.zero;
		Vector3 boxSize = Vector3.one;

		public Vector3 center
		{
			get { return boxCenter; }
			set {
				boxCenter = value;
				cachedAt = -1;
			}
		}

		public Vector3 size
		{
			get { return boxSize; }
			set {
				boxSize = value;
				cachedAt = -1;
			}
		}

		internal override Bounds WorldBounds()
		{
			Vector3 p, s;
			transform.GetWorld(out p, out s);
			Vector3 extent = new Vector3(System.Math.Abs(s.x * boxSize.x), System.Math.Abs(s.y * boxSize.y), System.Math.Abs(s.z * boxSize.z));
			return new Bounds(p + Vector3.Scale(s, boxCenter), extent);
		}
	}
}
