// Stand-in for the game engine (UnityEngine): a scene load in progress; a coroutine yielding it
// waits until it is done.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}
