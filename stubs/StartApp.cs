// Stand-in for the StartApp ads plug-in: no ad network is reachable here, so each call only prints a
// line that names it.
using System;

namespace StartApp {

	public static class StartAppWrapper {
		public static void loadAd () => Console.WriteLine ("StartApp loadAd");

		public static void showAd () => Console.WriteLine ("StartApp showAd");
	}
}
