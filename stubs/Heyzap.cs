// Stand-in for the Heyzap ads plug-in: no ad network is reachable here, so no interstitial is ever
// available, and each call prints a line that names it.
using System;

namespace Heyzap {

	public static class HZInterstitialAd {
		public static bool IsAvailable ()
		{
			Console.WriteLine ("Heyzap IsAvailable: no");
			return false;
		}

		public static void Fetch () => Console.WriteLine ("Heyzap Fetch");

		public static void Show () => Console.WriteLine ("Heyzap Show");
	}
}
