// Stand-in for an ad network's SDK (ChartboostSDK, not rebuilt): an interstitial only writes a line naming its location.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation GameOver = new CBLocation ("Game Over");
		readonly string name;

		CBLocation (string name) => this.name = name;

		public override string ToString () => name;
	}

	public static class Chartboost
	{
		public static void showInterstitial (CBLocation location) => Console.WriteLine ("interstitial ad: " + location);
	}
}
