// Stand-in for the Unity Ads service (UnityEngine.Advertisements): the options of Advertisement.Show.
using System;

namespace UnityEngine.Advertisements
{
	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}
}
