// Stand-in for the Unity Ads service (UnityEngine.Advertisements): ads are supported, Initialize
// makes the service initialized, every placement is ready once it is, and Show prints
// `[ad] PLACEMENT` on stdout and reports ShowResult.Finished to the options' resultCallback (or
// the result that a test's own call has set in ResultForTests).
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isSupported {
			get { return true; }
		}

		// A relaunch (Engine.Reset) starts the service uninitialized again.
		public static bool isInitialized { get; internal set; }

		// Stand-in only: what Show reports. For tests alone; a relaunch sets it back to Finished.
		public static ShowResult ResultForTests = ShowResult.Finished;

		public static void Initialize(string gameId, bool testMode = false)
		{
			isInitialized = true;
		}

		public static bool IsReady(string placementId)
		{
			return isInitialized;
		}

		public static void Show(string placementId)
		{
			Show(placementId, null);
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			if (!isInitialized) {
				if (showOptions != null && showOptions.resultCallback != null) {
					showOptions.resultCallback(ShowResult.Failed);
				}
				return;
			}
			Console.Out.WriteLine("[ad] " + placementId);
			if (showOptions != null && showOptions.resultCallback != null) {
				showOptions.resultCallback(ResultForTests);
			}
		}
	}
}
