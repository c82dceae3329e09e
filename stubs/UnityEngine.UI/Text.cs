// Stand-in for the game engine's UI (UnityEngine.UI): a UI label.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		public string text = string.Empty;
	}
}
