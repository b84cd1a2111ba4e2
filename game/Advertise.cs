using UnityEngine;
using FyberPlugin;

/// <summary>
/// Fyber ads: rewarded videos that pay coins, interstitials between levels and the banner at the
/// top of the screen during play. Answers reach the GUIManager through its callbacks.
/// </summary>
public static class Advertise
{
	private static bool hasStarted = false;

	private static Ad rewardedVideo;
	private static Ad advert;
	private static float advertCachedTime;
	// The first cached advert may be shown at once.
	private static float advertShownTime = -Constants.FYBER_TIME_BETWEEN_SHOWN_ADVERTISEMENTS;
	private static Ad banner;
	private static bool isBannerWanted;

	private static GUIManager guiManager
	{
		get { return Object.FindObjectOfType(typeof(GUIManager)) as GUIManager; }
	}

	// Starts the SDK once, on first use.
	private static void Start()
	{
		if (hasStarted)
			return;
		hasStarted = true;
		Fyber.EnableLogging(GameOptions.instance.dbgLogFyber);
		Fyber.Start(Constants.FYBER_APP_ID, Constants.FYBER_SECURITY_TOKEN);
	}

	//
	// Rewarded video
	//
	public static void RequestRewardedVideo()
	{
		// A loaded video is kept until it is shown.
		if (rewardedVideo != null)
			return;

		Start();
		Fyber.Request(AdFormat.RewardedVideo, OnRewardedVideoAvailable, OnRewardedVideoNotAvailable, OnRewardedVideoRequestFailed);
	}

	public static bool HasRewardedVideo()
	{
		return rewardedVideo != null;
	}

	public static void ShowRewardedVideo()
	{
		if (rewardedVideo == null)
			return;

		Ad video = rewardedVideo;
		rewardedVideo = null;

		Flurry.OnShowRewardedVideo();
		Music.instance.OnAdStarted();
		guiManager.OnRewardedAdStarted();
		video.Start(OnRewardedVideoFinished);
	}

	private static void OnRewardedVideoAvailable(Ad ad)
	{
		rewardedVideo = ad;
		guiManager.OnRewardedAdAvailable();
	}

	private static void OnRewardedVideoNotAvailable()
	{
		rewardedVideo = null;
		guiManager.OnRewardedAdNotAvailable();
	}

	private static void OnRewardedVideoRequestFailed(string description)
	{
		rewardedVideo = null;
		guiManager.OnAdRequestFailed(description);
	}

	private static void OnRewardedVideoFinished()
	{
		Music.instance.OnAdFinished();
		GameOptions.instance.AddCoins(Constants.REWARD_PER_AD);
		guiManager.OnVirtualCurrencyUpdate();
		guiManager.OnRewardedAdFinished();
	}

	//
	// Interstitial
	//
	public static void RequestAdvert()
	{
		if (GameOptions.instance.dbgDisableAds)
			return;

		// A cached advert is kept until it is too old to show.
		if (advert != null && Time.realtimeSinceStartup - advertCachedTime < Constants.FYBER_CACHE_MAX_TIME_ADVERTISEMENTS)
			return;

		Start();
		Fyber.Request(AdFormat.Interstitial, OnAdvertAvailable, OnAdvertNotAvailable, OnAdvertRequestFailed);
	}

	public static void ShowAdvert()
	{
		if (GameOptions.instance.dbgDisableAds || advert == null)
			return;

		if (Time.realtimeSinceStartup - advertShownTime < Constants.FYBER_TIME_BETWEEN_SHOWN_ADVERTISEMENTS)
			return;

		Ad ad = advert;
		advert = null;
		advertShownTime = Time.realtimeSinceStartup;

		Flurry.OnShowAdvert();
		Music.instance.OnAdStarted();
		guiManager.OnInterstitialAdStarted();
		ad.Start(OnAdvertFinished);
	}

	private static void OnAdvertAvailable(Ad ad)
	{
		advert = ad;
		advertCachedTime = Time.realtimeSinceStartup;
		guiManager.OnInterstitialAdAvailable();
	}

	private static void OnAdvertNotAvailable()
	{
		advert = null;
		guiManager.OnInterstitialAdNotAvailable();
	}

	private static void OnAdvertRequestFailed(string description)
	{
		Debug.Log("Advert request failed: " + description);
		OnAdvertNotAvailable();
	}

	private static void OnAdvertFinished()
	{
		Music.instance.OnAdFinished();
		guiManager.OnInterstitialAdFinished();
	}

	//
	// Banner
	//
	public static void ShowTopOfScreenBanner(bool show)
	{
		HideTopOfScreenBanner();
		if (!show || GameOptions.instance.dbgDisableAds)
			return;

		Start();
		isBannerWanted = true;
		Fyber.Request(AdFormat.Banner, OnBannerAvailable, OnBannerNotAvailable, OnBannerRequestFailed);
	}

	public static void HideTopOfScreenBanner()
	{
		isBannerWanted = false;
		if (banner != null)
			banner.Stop();
		banner = null;
	}

	private static void OnBannerAvailable(Ad ad)
	{
		// The player may have left play before the answer came.
		if (!isBannerWanted || banner != null)
			return;
		banner = ad;
		banner.Start(null);
	}

	private static void OnBannerNotAvailable()
	{
	}

	private static void OnBannerRequestFailed(string description)
	{
		Debug.Log("Banner request failed: " + description);
	}
}
