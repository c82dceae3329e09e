// Stand-in for the game engine's UI (UnityEngine.UI): a drawn UI element, only its colour.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}
}
