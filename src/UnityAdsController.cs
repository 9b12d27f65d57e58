/*
 * Shows Unity Ads placements for interstitials, rewarded videos and revives, each in its own zone,
 * and reports zone readiness to the AdsController. Every show call attaches a result callback.
 * Failed interstitials and rewarded videos are retried, skipped videos raise an Android toast, and
 * finished ones grant 50 diamonds or revive the player through the AdsController on the parent
 * object. A finished interstitial quits the app once ChangeListenersWhenQuit has run.
 */
using UnityEngine;
using UnityEngine.Advertisements;


public class UnityAdsController : MonoBehaviour {

	public bool interstitialIsLoaded;
	public bool rewardedIsLoaded;
	public bool reviveVideoIsLoaded;
	private AdsController adsController;

	/// <summary>
	/// Shared by interstitial and rewarded retries and not reset in this class. With timesToRetry
	/// at 3, the check passes at 0, 1, 2 and 3, which allows four retries over the object's life.
	/// </summary>
	private int retryCount;

	public string ANDROID_INTERSTITIAL_ID = "YOUR_ANDROID_GAME_ID";
	public string IOS_INTERSTITIAL_ID = "YOUR_IOS_GAME_ID";
	public int timesToRetry = 3;

	/// <summary>
	/// Initialization uses the Android id field on every platform and is skipped where
	/// Advertisement reports no support.
	/// </summary>
	void Awake () {

		string gameId = ANDROID_INTERSTITIAL_ID;

		if (Advertisement.isSupported) 
		{
			Advertisement.Initialize (gameId);
		} 
		else 
		{
			Debug.Log ("Platform not supported");
		}

		adsController = transform.parent.gameObject.GetComponent<AdsController> ();
	}

	/// <summary>
	/// These flags are only ever set and never cleared, so they mean a zone was ready at some
	/// point. The Is methods query IsReady directly instead.
	/// </summary>
	void Update(){

		if (Advertisement.IsReady ("defaultZone")) {
			interstitialIsLoaded = true;
		}

		if (Advertisement.IsReady ("rewardedVideoZone")) {
			rewardedIsLoaded = true;
		}

		if (Advertisement.IsReady ("reviveVideo")) {
			reviveVideoIsLoaded = true;
		}
	}

	public void ShowDefaultInterstitial(){
		// Create and set the ShowOptions
		ShowOptions myShowOptions = new ShowOptions ();
		myShowOptions.resultCallback = InterstitialsCallbackHandler;

		if (Advertisement.IsReady ("defaultZone")) {
			Advertisement.Show ("defaultZone", myShowOptions);
		}
			
	}

	public void ShowRewardedVideoAds(){
		// Create and set the ShowOptions
		ShowOptions myShowOptions = new ShowOptions();
		myShowOptions.resultCallback = RewardVideoCallbackHandler;

		if (Advertisement.IsReady ("rewardedVideoZone")) {
			Advertisement.Show ("rewardedVideoZone", myShowOptions);
		}

	}

	public void ShowReviveVideo(){
		
		// Create and set the ShowOptions
		ShowOptions myShowOptions = new ShowOptions();
		myShowOptions.resultCallback = ReviveVideoCallbackHandler;

		if (Advertisement.IsReady ("reviveVideo")) {
		
			Advertisement.Show ("reviveVideo", myShowOptions);
		}
	}

	/// <summary>
	/// Only Failed and Finished are handled, so a skipped interstitial does nothing.
	/// </summary>
	void InterstitialsCallbackHandler(ShowResult result){
		switch(result)
		{
		case ShowResult.Failed:
			Debug.Log ("Unity Interstitial Ads failed to load");
			if (retryCount <=timesToRetry) {
				retryCount++;
				ShowDefaultInterstitial ();
			}

			break;
		case ShowResult.Finished:
			if (shouldQuit) {
				Application.Quit ();
			}
			break;
		}
	}

	void RewardVideoCallbackHandler(ShowResult result){
		switch (result) {
		case ShowResult.Failed:
			Debug.Log ("Ads Error");
			if (retryCount<=timesToRetry) {
				retryCount++;
				ShowRewardedVideoAds ();
			}

			break;
		case ShowResult.Skipped:
			Debug.Log ("Ads Skipped");

			AndroidToast.ShowToastNotification ("Watch until the end of the ads to earn rewards");
			break;
		case ShowResult.Finished:
			Debug.Log ("Ads Finished");
			adsController.AddRewards(50);
			break;
		}
	}

	/// <summary>
	/// Unlike the other two handlers, this one does not retry a failed video.
	/// </summary>
	void ReviveVideoCallbackHandler(ShowResult result){
		switch (result) {
		case ShowResult.Failed:
			Debug.Log ("Ads Error");
			break;
		case ShowResult.Skipped:
			Debug.Log ("Ads Skipped");
			AndroidToast.ShowToastNotification ("Watch until the end of the ads to earn rewards");
			break;
		case ShowResult.Finished:
			adsController.RevivePlayer ();
			break;
		}
	}

	public bool IsInterstitialLoaded(){
	
		if (Advertisement.IsReady ("defaultZone")) {
			return true;
		}
		return false;
	}

	public bool IsRewardVideoLoaded(){
	
		if (Advertisement.IsReady ("rewardedVideoZone")) {
			return true;
		}

		return false;
	}

	public bool IsReviveVideoIsLoaded(){
	
		if (Advertisement.IsReady ("reviveVideo")) {
			return true;
		}

		return false;
	}

	bool shouldQuit;
	public void ChangeListenersWhenQuit(){
		shouldQuit = true;
	}
}
