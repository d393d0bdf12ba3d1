// Stand-in for the ad network plug-in (UM_AdManager): no real ads are fetched or shown. A load
// answers loaded, or failed while the device is offline; a shown ad is closed by the viewer at once.
using System;

public static class UM_AdManager
{
	public static Action OnInterstitialLoaded, OnInterstitialLoadFail, OnInterstitialClosed;

	/// <summary>No network on the device: loads fail.</summary>
	public static bool Offline;

	public static int LoadCount, ShowCount;
	static bool loaded;

	public static void Init()
	{
	}

	public static void ResetActions() => OnInterstitialLoaded = OnInterstitialLoadFail = OnInterstitialClosed = null;

	public static void LoadInterstitialAd()
	{
		LoadCount++;
		loaded = !Offline;
		(loaded ? OnInterstitialLoaded : OnInterstitialLoadFail)?.Invoke();
	}

	public static void ShowInterstitialAd()
	{
		if (!loaded)
			return;
		loaded = false;
		ShowCount++;
		OnInterstitialClosed?.Invoke();
	}
}
