// Stand-in for the game engine (UnityEngine): the log, written to stderr (stdout is the host's).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.Error.WriteLine("[warning] " + message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("[error] " + message);
		}

		public static void LogException(Exception exception)
		{
			Console.Error.WriteLine("[exception] " + exception);
		}
	}
}
