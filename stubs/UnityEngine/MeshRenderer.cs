// Stand-in for the game engine (UnityEngine): the renderer of a mesh (see Renderer).
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
