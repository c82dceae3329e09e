// Stand-in for the game engine (UnityEngine): the phone's screen, 1080 x 1920 pixels.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}
}
