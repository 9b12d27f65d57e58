using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class AdmobController : MonoBehaviour {
	public string ANDROID_INTERSTITIAL_ID; // ANDROID
	public string ANDROID_BANNER_ID; // ANDROID
	public string IOS_INTERSTITIAL_ID; // IOS
	public string IOS_BANNER_ID; // IOS
	public bool showBannerAds;
	private string INTERSTITIAL_ID;
	private string BANNER_ID;
	private bool bannerIsLoaded;
	private int retryCount;
	InterstitialAd interstitial;
	BannerView bannerAds;
	private int timesToRetry = 50;
	void Start()
	{
		RequestInterstitial();
		RequestBanner();
	}

	void RequestInterstitial()
	{
		INTERSTITIAL_ID = ANDROID_INTERSTITIAL_ID;

		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd(INTERSTITIAL_ID);
		// Register for ad events.
		interstitial.AdLoaded += HandleInterstitialLoaded;
		interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.AdClosed += HandleInterstitialClosed;
		// Load an interstitial ad.
		interstitial.LoadAd(createAdRequest());
	}

	void RequestBanner()
	{
		BANNER_ID = ANDROID_BANNER_ID;

		// Create a smart banner at the top of the screen.
		bannerAds = new BannerView(BANNER_ID, AdSize.SmartBanner, AdPosition.Top);
		// Register for ad events.
		bannerAds.AdLoaded += HandleBannerLoaded;
		bannerAds.AdFailedToLoad += HandleBannerFailedToLoad;
		bannerAds.AdClosed += HandleBannerClosed;
		// Load a banner ad.
		bannerAds.LoadAd (createBannerRequest());
	}

	AdRequest createAdRequest()
	{
		return new AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
				.AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
				.Build();	
	}

	AdRequest createBannerRequest()
	{
		return new AdRequest.Builder()
			.Build();	
	}

	// VIDEO
	public void ShowInterstitial()
	{
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
		}
		else
		{
			MonoBehaviour.print("Interstitial is not ready yet.");
		}
	}

	// Banner
	public void ShowBanner()
	{
		if(bannerIsLoaded && showBannerAds){
			bannerAds.Show();
		}
	}

	public void HideBanner()
	{
		bannerAds.Hide();
	}


	// ---------------- VIDEO HANDLERS
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialLoaded event received.");
		retryCount = 0;
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialFailedToLoad event received with message: "
			+ args.Message);

		if(retryCount < timesToRetry)
		{
			retryCount++;
			RequestInterstitial();
		}

	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialClosed event received");
		RequestInterstitial ();
	}

	// ---------------- BANNER HANDLERS
	public void HandleBannerLoaded(object sender, EventArgs args)
	{
		// This prevents the showing of the banner before creating it in the ingame

		bannerIsLoaded = true;

		#if UNITY_ANDROID
		if(Application.loadedLevelName == "InGame2")
		{
			bannerAds.Show();
		}
		else
		{
			bannerAds.Hide();
		}
		#elif UNITY_IOS
		bannerAds.Hide();
		#endif
	}


	public void HandleBannerFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
	}

	public void HandleBannerClosed(object sender, EventArgs args)
	{
	}

	public bool CheckInterstitialIsLoaded()
	{
		return interstitial.IsLoaded ();
	}

	public void ChangeListenersWhenQuit()
	{
		interstitial.AdClosed += HandleInterstitialQuit;
		interstitial.AdOpened += HandleInterstitialQuit;
	}

	public void HandleInterstitialQuit(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleInterstitialClosed event received");
		Application.Quit ();
	}
}
