// Stand-in for the Google Mobile Ad plugin: banners load on the next frame, interstitials load and show at once.
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;

/// <summary>
/// Nothing is fetched from an ad network, so no banner or interstitial load ever fails: banner ids
/// count up from 1, and a banner destroyed before the next frame never reports loaded.
/// </summary>
public enum GADBannerSize { SMART_BANNER }

public enum GADInAppResolution { UNKNOWN, kGADInAppDoNotPurchase }

public static class GoogleMobileAd
{
	static readonly Dictionary<int, GoogleMobileAdBanner> banners = new Dictionary<int, GoogleMobileAdBanner>();
	static int lastBannerId;

	public static event Action OnInterstitialLoaded = delegate { };
	public static event Action OnInterstitialOpened = delegate { };
	public static event Action OnInterstitialClosed = delegate { };
	public static event Action<string> OnAdInAppRequest = delegate { };

	public static bool IsInterstitialReady { get; private set; }

	public static void Init() { }

	public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		var banner = new GoogleMobileAdBanner(++lastBannerId);
		banners[banner.id] = banner;
		PlayerLoopQueue.Next(() =>
		{
			if (GetBanner(banner.id) == banner)
				banner.Loaded();
		});
		return banner;
	}

	public static GoogleMobileAdBanner GetBanner(int id)
	{
		GoogleMobileAdBanner banner;
		return banners.TryGetValue(id, out banner) ? banner : null;
	}

	public static void DestroyBanner(int id)
	{
		GoogleMobileAdBanner banner;
		if (banners.Remove(id, out banner))
			banner.Hide();
	}

	// Sets up the interstitial; LoadInterstitialAd fetches one.
	public static void StartInterstitialAd() { }

	public static void LoadInterstitialAd()
	{
		PlayerLoopQueue.Next(() =>
		{
			IsInterstitialReady = true;
			OnInterstitialLoaded();
		});
	}

	// The ad is written to the log and is closed on the next frame.
	public static void ShowInterstitialAd()
	{
		if (!IsInterstitialReady)
			return;
		IsInterstitialReady = false;
		Player.Write("ad: interstitial");
		OnInterstitialOpened();
		PlayerLoopQueue.Next(() => OnInterstitialClosed());
	}

	// Nothing here reads the resolution back.
	public static void RecordInAppResolution(GADInAppResolution resolution) { }
}

public class GoogleMobileAdBanner
{
	public int id { get; private set; }
	public bool ShowOnLoad = true;
	public bool IsOnScreen { get; private set; }

	public event Action<GoogleMobileAdBanner> OnLoadedAction = delegate { };

	public GoogleMobileAdBanner(int id) { this.id = id; }

	public void Show() { IsOnScreen = true; }
	public void Hide() { IsOnScreen = false; }

	internal void Loaded()
	{
		if (ShowOnLoad)
			Show();
		OnLoadedAction(this);
	}
}
