/*
 * Wraps the Chartboost SDK for its default location. It caches interstitials, rewarded videos and
 * the more-apps page, and answers the AdsController's readiness checks and show requests. Awake
 * finds the AdsController on the parent object, Start requests the first caches, and the handlers
 * are attached to the SDK's static events only while this component is enabled. Failed
 * interstitial and rewarded loads request a new cache straight away. A completed rewarded video
 * becomes a revive or a 50-diamond reward depending on the loaded scene. ChangeListenersWhenQuit
 * adds extra handlers that quit the application when an interstitial ends.
 */
using UnityEngine;
using ChartboostSDK;

public class ChartboostController : MonoBehaviour {

	public bool rewardedVideoIsLoaded;
	private AdsController adsController;

	bool ageGate = false;

	public Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// Passed to setAutoCacheAds in Start; true lets the SDK cache ads on its own after the first
	/// requests.
	/// </summary>
	bool autocache = true;
	/// <summary>
	/// Returned from shouldDisplayMoreApps, so setting it false stops the SDK from displaying the
	/// more-apps page.
	/// </summary>
	bool showMoreApps = true;

	/// <summary>
	/// The AdsController must sit on the parent object, because the rewarded-video completion
	/// handler calls it.
	/// </summary>
	void Awake () {
		adsController = transform.parent.gameObject.GetComponent<AdsController> ();
	}

	/// <summary>
	/// Requests the first ad of each kind at the default location. The Check methods return false
	/// and the Show methods do nothing until these caches arrive.
	/// </summary>
	void Start () {

		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
		ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.Default);
		ChartboostSDK.Chartboost.cacheMoreApps(ChartboostSDK.CBLocation.Default);

		ChartboostSDK.Chartboost.setShouldPauseClickForConfirmation(ageGate);
		ChartboostSDK.Chartboost.setAutoCacheAds(autocache);


	}

	#region View lifecycle

	/// <summary>
	/// The SDK events are static, so handlers attached here would keep calling into this object
	/// after it is disabled unless OnDisable removes them. When an event is added, both lists must
	/// be kept in step.
	/// </summary>
	void OnEnable()
	{
		// Listen to all impression-related events
		ChartboostSDK.Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		ChartboostSDK.Chartboost.didDismissInterstitial += didDismissInterstitial;
		ChartboostSDK.Chartboost.didCloseInterstitial += didCloseInterstitial;
		ChartboostSDK.Chartboost.didClickInterstitial += didClickInterstitial;
		ChartboostSDK.Chartboost.didCacheInterstitial += didCacheInterstitial;
		ChartboostSDK.Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
		ChartboostSDK.Chartboost.didDisplayInterstitial += didDisplayInterstitial;

		ChartboostSDK.Chartboost.didDismissMoreApps += didDismissMoreApps;
		ChartboostSDK.Chartboost.didCloseMoreApps += didCloseMoreApps;
		ChartboostSDK.Chartboost.didClickMoreApps += didClickMoreApps;
		ChartboostSDK.Chartboost.didCacheMoreApps += didCacheMoreApps;
		ChartboostSDK.Chartboost.shouldDisplayMoreApps += shouldDisplayMoreApps;
		ChartboostSDK.Chartboost.didDisplayMoreApps += didDisplayMoreApps;

		ChartboostSDK.Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
		ChartboostSDK.Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
		ChartboostSDK.Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
		ChartboostSDK.Chartboost.didClickRewardedVideo += didClickRewardedVideo;
		ChartboostSDK.Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
		ChartboostSDK.Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
		ChartboostSDK.Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		ChartboostSDK.Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;


	}

	/// <summary>
	/// Mirrors OnEnable so that a disabled or destroyed controller no longer receives SDK
	/// callbacks.
	/// </summary>
	void OnDisable()
	{
		// Remove event handlers
		ChartboostSDK.Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		ChartboostSDK.Chartboost.didDismissInterstitial -= didDismissInterstitial;
		ChartboostSDK.Chartboost.didCloseInterstitial -= didCloseInterstitial;
		ChartboostSDK.Chartboost.didClickInterstitial -= didClickInterstitial;
		ChartboostSDK.Chartboost.didCacheInterstitial -= didCacheInterstitial;
		ChartboostSDK.Chartboost.shouldDisplayInterstitial -= shouldDisplayInterstitial;
		ChartboostSDK.Chartboost.didDisplayInterstitial -= didDisplayInterstitial;

		ChartboostSDK.Chartboost.didFailToLoadMoreApps -= didFailToLoadMoreApps;
		ChartboostSDK.Chartboost.didDismissMoreApps -= didDismissMoreApps;
		ChartboostSDK.Chartboost.didCloseMoreApps -= didCloseMoreApps;
		ChartboostSDK.Chartboost.didClickMoreApps -= didClickMoreApps;
		ChartboostSDK.Chartboost.didCacheMoreApps -= didCacheMoreApps;
		ChartboostSDK.Chartboost.shouldDisplayMoreApps -= shouldDisplayMoreApps;
		ChartboostSDK.Chartboost.didDisplayMoreApps -= didDisplayMoreApps;

		ChartboostSDK.Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
		ChartboostSDK.Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
		ChartboostSDK.Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
		ChartboostSDK.Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
		ChartboostSDK.Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
		ChartboostSDK.Chartboost.shouldDisplayRewardedVideo -= shouldDisplayRewardedVideo;
		ChartboostSDK.Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
		ChartboostSDK.Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;

	}

	#endregion

	#region Public Methods

	/// <summary>
	/// Checks hasInterstitial first, so a request with nothing cached is ignored rather than passed
	/// to the SDK. ShowRewardedVideo and ShowMoreApps follow the same pattern.
	/// </summary>
	public void ShowInterstitial(){
		if(ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
		{
			ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
		}
	}

	public void ShowRewardedVideo(){
		if(ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.Default))
		{
			ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.Default);
		}
	}

	public void ShowMoreApps(){
		if(ChartboostSDK.Chartboost.hasMoreApps(ChartboostSDK.CBLocation.Default))
		{
			ChartboostSDK.Chartboost.showMoreApps(ChartboostSDK.CBLocation.Default);
		}
	}


	/// <summary>
	/// Adds the quitting handler to the dismiss, close and click events, alongside the logging
	/// handlers. Nothing in this class removes it, so from then on any interstitial that ends or is
	/// clicked quits the app. Calling this twice attaches it twice.
	/// </summary>
	public void ChangeListenersWhenQuit(){
	
		ChartboostSDK.Chartboost.didDismissInterstitial += didDismissInterstitialWhenQuit;
		ChartboostSDK.Chartboost.didCloseInterstitial += didDismissInterstitialWhenQuit;
		ChartboostSDK.Chartboost.didClickInterstitial += didDismissInterstitialWhenQuit;
	
	}

	/// <summary>
	/// These readiness checks let AdsController pick a network; each one queries the SDK for the
	/// default location only.
	/// </summary>
	public bool CheckIfInterstitialIsLoaded(){
		
		return ChartboostSDK.Chartboost.hasInterstitial (ChartboostSDK.CBLocation.Default);
	
	}

	public bool CheckIfRewardVideoIsLoaded(){
	
		return ChartboostSDK.Chartboost.hasRewardedVideo (ChartboostSDK.CBLocation.Default);
	}


	public bool CheckMoreApps(){
	
		return ChartboostSDK.Chartboost.hasMoreApps (ChartboostSDK.CBLocation.Default);
	}

	#endregion

	#region Delegates
	// These events all provide you with a location, which is typically the scene that the impression took place in.

		// Called when an interstitial has failed to load.
		// See possible reasons for CBImpressionError here : https://answers.chartboost.com/hc/en-us/articles/201219095-iOS-Error-Codes
		void didFailToLoadInterstitial(CBLocation location, CBImpressionError error) {
			// Requesting a new cache here means a load failure is followed straight away by
			// another load attempt.
			Debug.Log(string.Format("didFailToLoadInterstitial: {0} at location {1}", error, location));

			// Cache an interstitial at the default location.
			ChartboostSDK.Chartboost.cacheInterstitial(CBLocation.Default);
		}

		// Called when an interstitial has been dismissed.
		void didDismissInterstitial(CBLocation location) {
			Debug.Log("didDismissInterstitial: " + location);
		}

		void didCloseInterstitial(CBLocation location) {
			Debug.Log("didCloseInterstitial: " + location);
		}
		

		void didClickInterstitial(CBLocation location) {
			Debug.Log("didClickInterstitial: " + location);
		}

		// Called when an interstitial has been received, before it is presented on screen.
		void didCacheInterstitial(CBLocation location) {
			Debug.Log("didCacheInterstitial: " + location);
		}

		// Return true if the interstitial should be displayed off, and false if you want to display it yourself.
		bool shouldDisplayInterstitial(CBLocation location) {
			Debug.Log("shouldDisplayInterstitial: " + location);
			return true;
		}

		// Called when an interstitial has been displayed on the screen.
		void didDisplayInterstitial(CBLocation location) {
			Debug.Log("didDisplayInterstitial: " + location);
		}

		// More Apps!

		void didFailToLoadMoreApps(CBLocation location, CBImpressionError error) {
			Debug.Log(string.Format("didFailToLoadMoreApps: {0} at location: {1}", error, location));
		}
		
		void didDismissMoreApps(CBLocation location) {
			Debug.Log(string.Format("didDismissMoreApps at location: {0}", location));
		}

		void didCloseMoreApps(CBLocation location) {
			Debug.Log(string.Format("didCloseMoreApps at location: {0}", location));

		}

		void didClickMoreApps(CBLocation location) {
			Debug.Log(string.Format("didClickMoreApps at location: {0}", location));
		}

		void didCacheMoreApps(CBLocation location) {
			Debug.Log(string.Format("didCacheMoreApps at location: {0}", location));
		}

		bool shouldDisplayMoreApps(CBLocation location) {
			
			Debug.Log(string.Format("shouldDisplayMoreApps at location: {0}: {1}", location, showMoreApps));

			return showMoreApps;
		}

		void didDisplayMoreApps(CBLocation location) {
			Debug.Log("didDisplayMoreApps: " + location);
		}

		void didFailToRecordClick(CBLocation location, CBImpressionError error) {
			Debug.Log(string.Format("didFailToRecordClick: {0} at location: {1}", error, location));

		}

		// Rewarded Video!

		void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error) {
			// As with interstitials, a failed rewarded-video load immediately requests a new one.
			Debug.Log(string.Format("didFailToLoadRewardedVideo: {0} at location {1}", error, location));

			// Cache an incentivized ad at the default location.
			ChartboostSDK.Chartboost.cacheRewardedVideo(CBLocation.Default);
		}

		void didDismissRewardedVideo(CBLocation location) {
			Debug.Log("didDismissRewardedVideo: " + location);
		}

		void didCloseRewardedVideo(CBLocation location) {
			Debug.Log("didCloseRewardedVideo: " + location);
		}

		void didClickRewardedVideo(CBLocation location) {
			Debug.Log("didClickRewardedVideo: " + location);
		}

		void didCacheRewardedVideo(CBLocation location) {
			Debug.Log("didCacheRewardedVideo: " + location);
		}

		bool shouldDisplayRewardedVideo(CBLocation location) {
			Debug.Log("shouldDisplayRewardedVideo: " + location);

			return true;
		}

		void didCompleteRewardedVideo(CBLocation location, int reward) {
			// The SDK's reward value is only logged; the game chooses the reward by scene name. In
			// InGame2 the player is revived, which completes the path started by
			// AdsController.ShowReviveVideoAds. In every other scene, 50 diamonds are added
			// through AddRewards. Renaming that scene sends revive views to the diamond branch.
			Debug.Log(string.Format("didCompleteRewardedVideo: reward {0} at location {1}", reward, location));
			if (Application.loadedLevelName == "InGame2") {
				adsController.RevivePlayer ();
			} else {
				adsController.AddRewards (50);
			}
		}

		void didDisplayRewardedVideo(CBLocation location) {
			Debug.Log("didDisplayRewardedVideo: " + location);
		}

		void didCacheInPlay(CBLocation location) {
			Debug.Log("didCacheInPlay called: " + location);
		}

		void didFailToLoadInPlay(CBLocation location, CBImpressionError error) {
			Debug.Log(string.Format("didFailToLoadInPlay: {0} at location: {1}", error, location));
		}

		void didPauseClickForConfirmation() {
			Debug.Log("didPauseClickForConfirmation called");
		}

		void willDisplayVideo(CBLocation location) {
			Debug.Log("willDisplayVideo: " + location);
		}

	#endregion


	#region Quit dismisslistener

	/// <summary>
	/// Logs the same text as the normal dismiss handler and then quits. Because it is also attached
	/// to the click event, tapping the ad closes the game too. Application.Quit has no effect in
	/// the Unity editor.
	/// </summary>
	void didDismissInterstitialWhenQuit(CBLocation location) {
		Debug.Log("didDismissInterstitial: " + location);
		Application.Quit ();
	}

	void ShowMessage(){
		AndroidToast.ShowToastNotification("Please watch the video completely to earn rewards");
	}
	#endregion
}
