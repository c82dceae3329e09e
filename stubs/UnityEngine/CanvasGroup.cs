// Stand-in for the game engine (UnityEngine): a UI group's fade and whether it takes input.
namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
	}
}
