// Stand-in for the game engine's UI (UnityEngine.UI): a UI image showing a texture.
namespace UnityEngine.UI
{
	public class RawImage : Graphic
	{
		public Texture texture;
	}
}
