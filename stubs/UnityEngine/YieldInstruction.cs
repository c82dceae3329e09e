// Stand-in for the game engine (UnityEngine): the base of what a coroutine may yield (besides null,
// which waits one frame): WaitForSeconds, a Coroutine (waits for it to end), an AsyncOperation.
namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}
