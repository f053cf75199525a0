// Stand-in for the Chartboost SDK (ChartboostSDK): answers at once and logs what the real service would show.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation MainMenu = new CBLocation ("Main Menu");
		readonly string name;

		CBLocation (string name)
		{
			this.name = name;
		}

		public static CBLocation locationFromName (string name)
		{
			return new CBLocation (name);
		}

		public override string ToString ()
		{
			return name;
		}
	}

	public enum CBImpressionError
	{
		NoAdFound
	}

	public static class Chartboost
	{
		// Set only by tests: the network has no ad to fill.
		public static bool noAd;

		public static event Action<CBLocation> didCacheInterstitial, didCloseInterstitial, didDismissInterstitial, didDisplayInterstitial;
		public static event Action<CBLocation> didCacheRewardedVideo, didDismissRewardedVideo, didClickRewardedVideo;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		public static void Create ()
		{
			Debug.Log ("Chartboost: created");
		}

		public static void cacheInterstitial (CBLocation location)
		{
			if (noAd)
			{
				didFailToLoadInterstitial?.Invoke (location, CBImpressionError.NoAdFound);
			}
			else
			{
				didCacheInterstitial?.Invoke (location);
			}
		}

		public static void showInterstitial (CBLocation location)
		{
			if (noAd)
			{
				didFailToLoadInterstitial?.Invoke (location, CBImpressionError.NoAdFound);
				return;
			}
			Debug.Log ("Chartboost: interstitial shown at " + location);
			didDisplayInterstitial?.Invoke (location);
			didCloseInterstitial?.Invoke (location);
		}

		public static void cacheRewardedVideo (CBLocation location)
		{
			if (noAd)
			{
				didFailToLoadRewardedVideo?.Invoke (location, CBImpressionError.NoAdFound);
			}
			else
			{
				didCacheRewardedVideo?.Invoke (location);
			}
		}

		public static void showRewardedVideo (CBLocation location)
		{
			Debug.Log ("Chartboost: rewarded video shown at " + location);
			didCompleteRewardedVideo?.Invoke (location, 1);
			didDismissRewardedVideo?.Invoke (location);
		}
	}
}
