// Stand-in for the Unity Ads plug-in: no ad network is reachable here, so no ad is ever ready, and
// each call prints a line that names it.
using System;

namespace UnityEngine.Advertisements {

	public static class Advertisement {
		public static bool IsReady ()
		{
			Console.WriteLine ("UnityAds IsReady: no");
			return false;
		}

		public static void Show () => Console.WriteLine ("UnityAds Show");
	}
}
