// Stand-in for the game engine's UI (UnityEngine.UI): a UI image showing a sprite.
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		public Sprite sprite;
	}
}
