// Stand-in for the game engine (UnityEngine): text shown in the 3D world.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text = string.Empty;
	}
}
