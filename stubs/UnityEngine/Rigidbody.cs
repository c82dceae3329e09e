// Stand-in for the game engine (UnityEngine): a physics body. Each frame a non-kinematic body moves
// by its velocity (gravity added where useGravity) and stops when it runs into a solid collider.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			velocity += Change(force, mode);
		}

		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			angularVelocity += Change(torque, mode);
		}

		Vector3 Change(Vector3 amount, ForceMode mode)
		{
			if (isKinematic) {
				return Vector3.zero;
			}
			switch (mode) {
				case ForceMode.Impulse:
					return amount / mass;
				case ForceMode.VelocityChange:
					return amount;
				case ForceMode.Acceleration:
					return amount * Time.deltaTime;
				default:
					return amount * Time.deltaTime / mass;
			}
		}
	}
}
