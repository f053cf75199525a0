using ChartboostSDK;
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests : SceneTest
{
	bool? watched;

	CommercialController LoadCommercial ()
	{
		Load ();
		return CommercialController.Instance;
	}

	[Fact]
	public void StartUpCreatesChartboostAndCachesAds ()
	{
		Advertisement.noAd = true;
		CommercialController commercial = LoadCommercial ();
		Assert.Contains ("Chartboost: created", Log);
		Assert.Contains ("Unity Ads: initialized", Log);
		Assert.Contains ("didCacheInterstitial: After Run", Log);
		Assert.True (commercial.IsRewardVideoAwailable ());
	}

	[Fact]
	public void RewardVideoFromChartboost ()
	{
		Assert.True (LoadCommercial ().ShowRewardVideo (isWatched => watched = isWatched));
		Assert.True (watched);
		Assert.Contains ("Chartboost: rewarded video shown", Log);
		Assert.DoesNotContain ("Unity Ads: rewardedVideoZone shown", Log);
	}

	[Fact]
	public void RewardVideoFallsBackToUnityAds ()
	{
		Chartboost.noAd = true;
		Assert.True (LoadCommercial ().ShowRewardVideo (isWatched => watched = isWatched));
		Assert.True (watched);
		Assert.Contains ("Unity Ads: rewardedVideoZone shown", Log);
	}

	[Fact]
	public void NoRewardVideoMeansFalseAndNoCallback ()
	{
		Chartboost.noAd = Advertisement.noAd = true;
		CommercialController commercial = LoadCommercial ();
		Assert.False (commercial.IsRewardVideoAwailable ());
		Assert.False (commercial.ShowRewardVideo (isWatched => watched = isWatched));
		Assert.Null (watched);
	}

	[Fact]
	public void DefaultRewardCallbackTellsInAppControl ()
	{
		Receiver receiver = Load ();
		CommercialController.Instance.ShowRewardVideo ();
		Assert.Equal (new object[] { true }, receiver.messages);
	}

	[Fact]
	public void InterstitialFromChartboostPausesTheGameWhileUp ()
	{
		float? pausedTimeScale = null;
		CommercialController commercial = LoadCommercial ();
		Chartboost.didDisplayInterstitial += location => pausedTimeScale = Time.timeScale;
		commercial.ShowUpInterstitial (0, 1);
		Run (0.1f);
		Assert.Equal (0, pausedTimeScale);
		Assert.Equal (1, Time.timeScale);
		Assert.DoesNotContain ("AdMob: interstitial shown", Log);
	}

	[Fact]
	public void InterstitialFromChartboostThatFailsToShowUnpausesTheGame ()
	{
		CommercialController commercial = LoadCommercial ();
		Chartboost.noAd = AdMob.noAd = true;
		commercial.ShowUpInterstitial (0, 1);
		Run (0.1f);
		Assert.Contains ("RunChart", Log);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void InterstitialFromAdMobWhenChartboostHasNone ()
	{
		Chartboost.noAd = true;
		LoadCommercial ().ShowUpInterstitial (0, 1);
		Run (0.1f);
		Assert.Contains ("AdMob: interstitial shown", Log);
		Assert.DoesNotContain ("Chartboost: interstitial shown", Log);
	}

	[Fact]
	public void InterstitialPollsUntilAnAdIsReady ()
	{
		Chartboost.noAd = AdMob.noAd = true;
		LoadCommercial ().ShowUpInterstitial (0);
		Run (3);
		AdMob.noAd = false;
		AdMob.requestInterstital ("", "");
		Run (0.1f);
		Assert.Contains ("AdMob: interstitial shown", Log);
	}

	[Fact]
	public void InterstitialPollingEndsAtStopAfterDelay ()
	{
		Chartboost.noAd = AdMob.noAd = true;
		LoadCommercial ().ShowUpInterstitial (0, 1);
		Run (0.9f);
		Assert.DoesNotContain ("EndUpAllCommercial", Log);
		Run (0.2f);
		Assert.Contains ("EndUpAllCommercial", Log);
		Assert.Contains ("AdMob: banner destroyed", Log);
		AdMob.noAd = false;
		AdMob.requestInterstital ("", "");
		Run (1);
		Assert.DoesNotContain ("interstitial shown", Log);
	}

	[Fact]
	public void BannerShowsAndHides ()
	{
		CommercialController commercial = LoadCommercial ();
		commercial.ShowBanner ();
		commercial.HideBanner ();
		Assert.Contains ("SuccessAdMobBanner: OK", Log);
		Assert.Contains ("AdMob: banner destroyed", Log);
	}

	[Fact]
	public void BannerWithoutAdReportsFailure ()
	{
		AdMob.noAd = true;
		LoadCommercial ().ShowBanner ();
		Assert.Contains ("FailedAdMobBanner: No fill", Log);
		Assert.DoesNotContain ("SuccessAdMobBanner", Log);
	}
}
