// Stand-in for the game engine (UnityEngine): a box collider, center and size in the object's
// space (scaled, not rotated).
namespace UnityEngine
{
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
