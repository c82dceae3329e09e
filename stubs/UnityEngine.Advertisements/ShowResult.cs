// Stand-in for the Unity Ads service (UnityEngine.Advertisements): how a shown ad ended.
namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}
}
