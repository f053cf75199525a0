// Stand-in for Prime31's AdMob plugin (Prime31): answers at once and logs what the real service would show.
using System;
using UnityEngine;

namespace Prime31
{
	public enum AdMobBanner
	{
		SmartBanner
	}

	public enum AdMobLocation
	{
		TopCenter
	}

	public static class AdMob
	{
		// Set only by tests: the network has no ad to fill.
		public static bool noAd;
		static bool interstitialReady;

		public static event Action receivedAdEvent;
		public static event Action<string> failedToReceiveAdEvent;

		public static void requestInterstital (string androidUnitId, string iosUnitId)
		{
			interstitialReady = !noAd;
		}

		public static bool isInterstitalReady ()
		{
			return interstitialReady;
		}

		public static void displayInterstital ()
		{
			Debug.Log ("AdMob: interstitial shown");
			interstitialReady = false;
		}

		public static void createBanner (string iosUnitId, string androidUnitId, AdMobBanner type, AdMobLocation location)
		{
			if (noAd)
			{
				failedToReceiveAdEvent?.Invoke ("No fill");
			}
			else
			{
				Debug.Log ("AdMob: " + type + " banner at " + location);
				receivedAdEvent?.Invoke ();
			}
		}

		public static void hideBanner (bool hide)
		{
			Debug.Log ("AdMob: banner hidden " + hide);
		}

		public static void destroyBanner ()
		{
			Debug.Log ("AdMob: banner destroyed");
		}
	}
}
