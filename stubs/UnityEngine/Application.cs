// Stand-in for the game engine (UnityEngine): the app. persistentDataPath is set by the host;
// OpenURL prints `[url] ADDRESS` on stdout.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static string dataPath;

		public static string persistentDataPath
		{
			get {
				if (dataPath == null) {
					dataPath = Path.Combine(Path.GetTempPath(), "maze-game-data");
				}
				return dataPath;
			}
			set { dataPath = value; }
		}

		public static string version { get { return "1.0"; } }

		public static int targetFrameRate { get; set; } = -1;

		public static void OpenURL(string url)
		{
			Console.Out.WriteLine("[url] " + url);
		}
	}
}
