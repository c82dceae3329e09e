// Stand-in for the game engine (UnityEngine): holds an object's mesh.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}
}
