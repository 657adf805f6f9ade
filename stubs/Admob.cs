// Stand-in for the AdMob plug-in: no ad network is reachable here, so no interstitial is ever ready,
// and each call prints a line that names it with its size, position and ad names.
using System;

namespace admob {

	public enum AdPosition {
		TOP_LEFT,
		TOP_CENTER
	}

	public class AdSize {
		public static readonly AdSize Banner = new AdSize (320, 50);
		public static readonly AdSize MediumRectangle = new AdSize (300, 250);
		public static readonly AdSize IABBanner = new AdSize (468, 60);
		readonly int width, height;

		public AdSize (int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public override string ToString () => width + "x" + height;
	}

	public class Admob {
		static readonly Admob instance = new Admob ();

		public static Admob Instance () => instance;

		public void showBannerRelative (AdSize size, AdPosition position, int marginY, string instanceName)
		{
			Console.WriteLine ("Admob showBannerRelative " + size + " " + position + " " + marginY + " " + instanceName);
		}

		public void showNativeBannerRelative (AdSize size, AdPosition position, int marginY, string nativeAdUnitId, string instanceName)
		{
			Console.WriteLine ("Admob showNativeBannerRelative " + size + " " + position + " " + marginY + " " + nativeAdUnitId + " " + instanceName);
		}

		public void removeBanner (string instanceName) => Console.WriteLine ("Admob removeBanner " + instanceName);

		public void removeNativeBanner (string instanceName) => Console.WriteLine ("Admob removeNativeBanner " + instanceName);

		public bool isInterstitialReady ()
		{
			Console.WriteLine ("Admob isInterstitialReady: no");
			return false;
		}

		public void loadInterstitial () => Console.WriteLine ("Admob loadInterstitial");

		public void showInterstitial () => Console.WriteLine ("Admob showInterstitial");
	}
}
