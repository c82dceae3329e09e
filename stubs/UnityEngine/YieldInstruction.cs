// Stand-in for the game engine (UnityEngine): what a coroutine may yield (besides null, which waits
// one frame): WaitForSeconds (scaled game time), a Coroutine (waits for it to end), an
// AsyncOperation (waits until it is done).
namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }

		public float progress { get { return isDone ? 1f : 0.9f; } }

		public bool allowSceneActivation { get; set; } = true;
	}
}
