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
}
