// Stand-in for the game engine (UnityEngine): a sprite (a part of a texture), only a placeholder.
namespace UnityEngine
{
	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite();
		}
	}
}
