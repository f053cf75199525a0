// Stand-in for Unity Ads (UnityEngine.Advertisements): answers at once and logs what the real service would show.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		// Set only by tests: the network has no ad to fill.
		public static bool noAd;

		public static bool isSupported
		{
			get { return true; }
		}

		public static void Initialize (string gameId, bool testMode)
		{
			Debug.Log ("Unity Ads: initialized " + gameId);
		}

		public static bool IsReady (string placementId)
		{
			return !noAd;
		}

		public static void Show (string zoneId, ShowOptions options)
		{
			Debug.Log ("Unity Ads: " + zoneId + " shown");
			options.resultCallback (ShowResult.Finished);
		}
	}
}
