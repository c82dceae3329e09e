// Stand-in for the game engine (UnityEngine): a physics body. Each frame a non-kinematic body moves
// by its velocity (gravity added where useGravity) and stops when it runs into a solid collider.
// Rotation is not simulated, so torque does nothing.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;

		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
		}
	}
}
