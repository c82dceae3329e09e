// Stand-in for the game engine (UnityEngine): graphics quality settings, kept as given.
namespace UnityEngine
{
	public static class QualitySettings
	{
		static int level;

		public static int vSyncCount { get; set; }

		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
		{
			level = index;
		}

		public static int GetQualityLevel()
		{
			return level;
		}

		internal static void Reset()
		{
			level = 0;
			vSyncCount = 0;
		}
	}
}
