// Stand-in for the game engine's UI (UnityEngine.UI): a control that can be made non-interactable.
namespace UnityEngine.UI
{
	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}
}
