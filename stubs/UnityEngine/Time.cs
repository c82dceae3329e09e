// Stand-in for the game engine (UnityEngine): simulated time, advanced by Engine.Step in fixed
// frames of 1/60 s.
namespace UnityEngine
{
	public static class Time
	{
		public const float FrameLength = 1f / 60f;

		// Frames since the last Engine.Reset; the time is counted from them, so it does not drift.
		internal static long frames;

		internal static double now
		{
			get { return frames / 60.0; }
		}

		public static float time { get { return (float)now; } }
		public static float fixedTime { get { return (float)now; } }
		public static float deltaTime { get { return FrameLength; } }
	}
}
