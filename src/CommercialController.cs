/*
 * Manages ads: Chartboost interstitials and rewarded videos, AdMob interstitials and banners, and
 * Unity Ads rewarded video as a fallback. Awake wires the Chartboost and AdMob events and starts
 * caching, and the Chartboost callbacks set the loaded and on-screen flags that the show methods
 * read. ShowUpInterstitial resets the interstitial state and calls RunCommercial. RunCommercial
 * picks AdMob if it is ready, else a cached Chartboost interstitial. If neither is ready, it polls
 * itself through TryToRunCommercial until one is ready or EndUpAllCommercial sets
 * isEndUpCommercial. ShowRewardVideo stores the caller's callback in _rewardReturn, and the reward
 * callbacks call it with whether the video was watched.
 */
using UnityEngine;
using ChartboostSDK;
using Prime31;
using System;
using UnityEngine.Advertisements;

public class CommercialController : Singleton<CommercialController>
{
	private bool isChartintersLoaded;
	/// <summary>
	/// While true, StartLoadInterstitial, ShowBanner and both ShowUpInterstitial overloads do
	/// nothing.
	/// </summary>
	private bool isCommercialSkip;
	/// <summary>
	/// Set by EndUpAllCommercial and cleared by ShowUpInterstitial; while it is set,
	/// TryToRunCommercial stops the polling chain.
	/// </summary>
	private bool isEndUpCommercial;
	
	private bool isCharRewardLoaded;
	/// <summary>
	/// Reset to false when a Chartboost reward video starts and set to true by
	/// didCompliteRewardVideo, so a video dismissed before completion reports false.
	/// </summary>
	private bool isCharRewardComplited;

	public static string adMobAndroidSID = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";
	public static string adMobIOSID = "YOUR_ADMOB_IOS_INTERSTITIAL_ID";

	public static string adMobAndroidBannerSID = "YOUR_ADMOB_ANDROID_BANNER_ID";
	public static string adMobIOSBannerSID = "YOUR_ADMOB_IOS_BANNER_ID";

	public static string kindleAdsAppID = "YOUR_AMAZON_ADS_APP_ID";

	/// <summary>
	/// Delay passed to Invoke for the chosen interstitial. It is reset to delayInters on each
	/// ShowUpInterstitial and lowered by repeatCheckInters on each poll, floored at 0; with
	/// delayInters at 0 it stays 0.
	/// </summary>
	float timeInters = delayInters;

	const float delayToShowAdColony = 2.5f;
	static float delayInters = 0f;
	/// <summary>
	/// Polling interval in seconds; 0.05 gives up to 20 readiness checks per second while nothing
	/// is ready.
	/// </summary>
	static float repeatCheckInters = 0.05f;

	private bool canShowAdColony;
	private bool isAdColonyInterReady;
	private bool isAdColonyRewardReady;

	bool supersonicRewarded;

	private int amazonTiks;
	private bool isAdMobCanLoad = true;
	/// <summary>
	/// Location name shared by the Chartboost cache and show calls, so the interstitial shown is
	/// the one cached under the same name.
	/// </summary>
	private string chartboostArea = "After Run";

	public bool isChartBostOnScreen{get; private set;}
	/// <summary>
	/// Creates the Chartboost instance and initializes Unity Ads where it is supported; Awake calls
	/// this before subscribing to any Chartboost event.
	/// </summary>
	public override void AfterInitInstance ()
	{
		Chartboost.Create();
		isChartBostOnScreen = false;
		if (Advertisement.isSupported) 
		{
			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
		}
	}
	void Awake ()
	{
		AfterInitInstance ();
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		Chartboost.didFailToLoadInterstitial += didFailedInterstitial;
		// Both the close and dismiss events go to didCloseInterstitial, so either one clears
		// isChartBostOnScreen and restores timeScale.
		Chartboost.didDismissInterstitial += didCloseInterstitial;
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;
		Chartboost.didCompleteRewardedVideo += didCompliteRewardVideo;
		Chartboost.didCacheRewardedVideo += didCacheRewardVideo;
		Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
		Chartboost.didFailToLoadRewardedVideo += didFailedToLoadRewardVideo;
		Chartboost.didClickRewardedVideo += didClickRewardVideo;


		AdMob.receivedAdEvent += SuccessAdMobBanner;
		AdMob.failedToReceiveAdEvent += FailedAdMobBanner;

		// Caching both ad kinds at startup lets the first show request find them ready.
		CacheRewardVideo();
		Chartboost.cacheInterstitial(CBLocation.locationFromName(chartboostArea));
	}

	public void OnAdAvailabilityChange(bool availability, string zoneId)
	{
	}

	void VideoAvailabilityChangedEvent(bool available)
	{
		supersonicRewarded = available;
	}

	public void SuccessAdMobBanner ()
	{
		Debug.Log ("SuccessAdMobBanner: OK");
	}
	
	public void FailedAdMobBanner (string str)
	{
		Debug.Log ("FailedAdMobBanner: " + str);
	}

	/// <summary>
	/// Passes success or failure to the pending reward callback, if one is set.
	/// </summary>
	void OnV4VCResult(bool success, string name, int amount)
	{
		if (success) 
		{
			Debug.Log("V4VC SUCCESS: name = " + name + ", amount = " + amount);
			if(_rewardReturn != null)
			{
				_rewardReturn(true);
			}
		}
		else
		{
			Debug.LogWarning("V4VC FAILED!");
			if(_rewardReturn != null)
			{
				_rewardReturn(false);
			}
		}
	}
	
	void didClickRewardVideo(CBLocation location)
	{
		Debug.Log("didClickRewardVideo");
	}
	
	void didFailedToLoadRewardVideo(CBLocation location,CBImpressionError error)
	{
		isCharRewardLoaded = false;
	}
	
	void didFailedRewardVideo(CBLocation location)
	{
		Debug.Log("didFailedRewardVideo: " + location);
		isCharRewardComplited = false;
		if (_rewardReturn != null)
		{
			_rewardReturn(isCharRewardComplited);
		}
	}
	
	/// <summary>
	/// Reports the Chartboost reward result on dismissal, using the flag that
	/// didCompliteRewardVideo set; the coin amount is only logged.
	/// </summary>
	void didDismissRewardedVideo(CBLocation location)
	{
		Debug.Log("didDismissRewardedVideo: " + location + " isOk: " + isCharRewardComplited);
		isChartBostOnScreen = false;
		if (_rewardReturn != null)
		{
			_rewardReturn(isCharRewardComplited);
		}
	}
	
	void didCompliteRewardVideo(CBLocation location, int coin)
	{
		Debug.Log("didCompliteRewardVideo: " + location+ " reward=" + coin);
		isCharRewardComplited = true;		
	}
	
	void RewardedVideoAdClosedEvent( )
	{
		Debug.Log("RewardedVideoAdClosedEvent");
	}
	
	
	void VideoEndEvent()
	{
		Debug.Log("VideoEndEvent");
	}
	
	void didCacheRewardVideo(CBLocation location)
	{
		isCharRewardLoaded = true;
	}
	
	public void CacheRewardVideo()
	{
		Chartboost.cacheRewardedVideo(CBLocation.MainMenu);
	}
	
	public delegate void RewardReturn(bool isWatched);
	protected RewardReturn _rewardReturn;
	/// <summary>
	/// Tries a cached Chartboost reward video first, then the Unity Ads zone, and returns whether
	/// either one started. Without a callback, DefaultRewardCallBack is used. A new Chartboost
	/// reward video is requested in every case, after the show attempt.
	/// </summary>
	public bool ShowRewardVideo(RewardReturn rewardReturn = null)
	{
		if(rewardReturn == null)
		{
			rewardReturn = DefaultRewardCallBack;
		}

		bool isCanShow = false;
		if (isCharRewardLoaded) 
		{
			isCharRewardComplited = false;
			isChartBostOnScreen = true;
			// _rewardReturn is set only on the Chartboost path; the Unity Ads path calls
			// rewardReturn directly from its result callback.
			_rewardReturn = rewardReturn;
			Chartboost.showRewardedVideo(CBLocation.MainMenu);
			// Cleared right after showing, so a second call before didCacheRewardVideo falls
			// through to Unity Ads.
			isCharRewardLoaded = false;
			isCanShow = true;
		} 
		else if(Advertisement.IsReady ("rewardedVideoZone"))
		{
			isCanShow = true;
			Advertisement.Show ("rewardedVideoZone", new ShowOptions {
				resultCallback = result => {
					Debug.Log (result.ToString ());
					// Only Finished counts as watched; Skipped and Failed report false.
					rewardReturn(result == ShowResult.Finished);
				}
			});
		}
		CacheRewardVideo();
		if (!isCanShow)
		{
			Debug.Log ("NoRewardVideoCached");
		}
		else
		{
			Debug.Log("ShowRewardVideoCached");
		}
		return isCanShow;
	}

	public bool IsRewardVideoAwailable ()
	{
		return isCharRewardLoaded || supersonicRewarded || Advertisement.IsReady ("rewardedVideoZone");
	}
	
	/// <summary>
	/// Restores the game clock paused by RunChart; didFailedInterstitial does too when the show fails.
	/// </summary>
	void didCloseInterstitial(CBLocation location)
	{
		Debug.Log("didCloseInterstitial: " + location);
		isChartBostOnScreen = false;
		Time.timeScale = 1;
	}

	void didCacheInterstitial(CBLocation location)
	{
		Debug.Log("didCacheInterstitial: " + location);
		isChartintersLoaded = true;
	}

	void didFailedInterstitial(CBLocation location, CBImpressionError error)
	{
		Debug.Log("didFailedInterstitial: " + error);
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Requests an AdMob interstitial only while no Chartboost interstitial is cached, and asks
	/// Chartboost to cache on every call that is not skipped. An exception from the AdMob request
	/// is swallowed, so Chartboost caching still runs.
	/// </summary>
	public void StartLoadInterstitial()
	{
		if (!isCommercialSkip)
		{
			if (!isChartintersLoaded)
			{
				try
				{
					AdMob.requestInterstital (adMobAndroidSID, adMobIOSID);
				}
				catch (System.Exception) {
				}
			}
			Chartboost.cacheInterstitial(CBLocation.locationFromName(chartboostArea));
		}
	}

	public void ShowBanner()
	{
		if (!isCommercialSkip)
		{
			AdMob.createBanner (adMobIOSBannerSID, adMobAndroidBannerSID, AdMobBanner.SmartBanner, AdMobLocation.TopCenter);
			AdMob.hideBanner (false);
		}
	}
	
	/// <summary>
	/// Stops further polling and removes the banner; the two-argument ShowUpInterstitial schedules
	/// this after stopAfterDelay seconds.
	/// </summary>
	public void EndUpAllCommercial()
	{
		Debug.Log("EndUpAllCommercial");
		isEndUpCommercial = true;
		HideBanner();
	}
	
	public void HideBanner()
	{
			AdMob.destroyBanner();
	}
	
	/// <summary>
	/// Pauses the game with timeScale 0 while the interstitial is up; didCloseInterstitial, or
	/// didFailedInterstitial when it fails, sets it back to 1.
	/// </summary>
	void RunChart()
	{
		Time.timeScale = 0;	
		Chartboost.showInterstitial(CBLocation.locationFromName(chartboostArea));
		// Cleared so the next RunCommercial waits for didCacheInterstitial before choosing
		// Chartboost again.
		isChartintersLoaded = false;	
	}

	void didDisplayInterstitial(CBLocation location)
	{
		isChartBostOnScreen = true;
		Debug.Log("didDisplayInterstitial = " + location);
	}
	
	void RunAdMob()
	{
		try
		{
			AdMob.displayInterstital();
		}
		catch (System.Exception)
		{
			
		}
	}
	
	void RunAdColony()
	{
	}

	void RunAmazon()
	{
	}
	
	/// <summary>
	/// One polling step: shortens the pending delay and, unless polling has ended, runs the
	/// provider choice again, which schedules another step if nothing is ready.
	/// </summary>
	void TryToRunCommercial()
	{
		timeInters -= repeatCheckInters;
		if (timeInters < 0)
		{
			timeInters = 0;
		}

		if (!isEndUpCommercial)
		{
			RunCommercial();
		}
	}

	void RunCommercial()
	{
		bool isAdMob = false;
		try
		{
			// An exception from the readiness check counts as not ready.
			isAdMob = AdMob.isInterstitalReady();
		}
		catch (Exception)
		{
			
		} 

		bool isAmazon = false;
		if (isAmazon)
		{
			Debug.Log ("RunAmazon");
			Invoke("RunAmazon", timeInters);
		}
		else if (isAdMob)
		{
			Debug.Log ("RunAdMob");
			Invoke("RunAdMob", timeInters);
		}
		else if (isChartintersLoaded)
		{
			Debug.Log ("RunChart");
			Invoke("RunChart", timeInters);
		}
		else
		{
			// Nothing is ready, so check again after repeatCheckInters; a provider that becomes
			// ready 0.3 s later is found on about the sixth retry.
			Invoke ("TryToRunCommercial", repeatCheckInters);
		}
	}

	public void ShowUpInterstitial(float delay, float stopAfterDelay)
	{
		CacheRewardVideo();
		StartLoadInterstitial();
		Debug.Log("ShowUpInterstitial");
		
		if (!isCommercialSkip) 
		{
			// Invoke only schedules the end, so isEndUpCommercial is cleared now and set again
			// when the timer fires; polling therefore lasts at most stopAfterDelay seconds.
			Invoke("EndUpAllCommercial",stopAfterDelay);
			isEndUpCommercial = false;
			timeInters = delayInters;

			canShowAdColony = false;
			Invoke("AdcolonyAllowed", delayToShowAdColony);

			RunCommercial ();
		}
	}

	/// <summary>
	/// Same as the two-argument overload but schedules no EndUpAllCommercial, so polling continues
	/// until a provider is ready or EndUpAllCommercial is called.
	/// </summary>
	public void ShowUpInterstitial(float delay)
	{
		CacheRewardVideo();
		StartLoadInterstitial();
		Debug.Log("ShowUpInterstitial");

		if (!isCommercialSkip) 
		{
			isEndUpCommercial = false;
			timeInters = delayInters;
			
			canShowAdColony = false;
			Invoke("AdcolonyAllowed", delayToShowAdColony);

			RunCommercial ();
		}
	}

	void AdcolonyAllowed()
	{
		canShowAdColony = true;
	}

	/// <summary>
	/// Sends RVviewChange with the watched flag to the InAppControl object and its children;
	/// GameObject.Find returns null when no active object has that name.
	/// </summary>
	public void DefaultRewardCallBack(bool isOk)
	{
		GameObject.Find("InAppControl").BroadcastMessage("RVviewChange",isOk);
	}
}
