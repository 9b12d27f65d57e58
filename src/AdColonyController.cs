using UnityEngine;

public class AdColonyController : MonoBehaviour {
	public string IOSGameID;
	public string IOSInterstitialID;
	public string IOSRewardVideoID;
	public string GPGameID;
	public string GPInterstitialID;
	public string GPRewardVideoID;
	private string currentVersion;
	private string currentGameID;
	private string currentInterstitialID;
	private string currentRewardVideoID;

	private bool shouldQuit;

	// shared reference
	AdsController adsController;

	public void Awake()
	{
		// Expects an AdsController on the parent object. With no parent this throws before
		// Initialize runs, and without the component the reward grant fails later.
		adsController = transform.parent.gameObject.GetComponent<AdsController> ();
		Initialize ();
	}

	public void Initialize ()
	{
		AdColony.OnVideoFinished = OnVideoFinished;
		AdColony.OnV4VCResult = OnV4VCResult;

		currentVersion = "version:1.0,store:google";

		// Only the Google Play IDs are used, so the iOS fields are never read.
		currentGameID = GPGameID;
		currentInterstitialID = GPInterstitialID;
		currentRewardVideoID = GPRewardVideoID;

		AdColony.Configure(currentVersion, currentGameID, new string[]{currentInterstitialID, currentRewardVideoID});
	}

	/// <summary>
	/// Will offer the video ad with the zone supplied. Can have prepopup (Popup appears in-game when then video is available asking the user to accept or refuse watching the video, 
	/// post-popup (popup appears after completing the ad asking the player to confirm the rewards have gone through) 
	/// Or neither of them
	/// </summary>
	/// <param name="zoneID">Zone ID.</param>
	/// <param name="prePopup">If set to <c>true</c> PrePopup</param>
	/// <param name="postPopup">If set to <c>true</c> PostPopup</param>
	public void PlayV4VCAd(string zoneID, bool prePopup, bool postPopup){
		if(AdColony.IsV4VCAvailable(zoneID))
		{
			Debug.Log ("Play AdColony V4VC Ad");
			if(prePopup){
				AdColony.OfferV4VC(postPopup, zoneID);
			}
			else{
				AdColony.ShowV4VC(postPopup, zoneID);
			}
		}
		else
		{
			Debug.Log ("V4VC Ad Not Available");
		}
	}

	public bool CheckInterstitial()
	{
		return AdColony.IsVideoAvailable (currentInterstitialID);
	}
		
	public bool CheckRewardVideo()
	{
		return AdColony.IsV4VCAvailable (currentRewardVideoID);
	}

	public void ShowInterstitial()
	{
		PlayAVideo(currentInterstitialID);
	}

	public void ShowRewardedVideo()
	{
		// Asks the player before playing and confirms the reward afterwards.
		PlayV4VCAd(currentRewardVideoID,true, true);
	}

	public void PlayAVideo(string zoneID){
		if(AdColony.IsVideoAvailable(zoneID))
		{
			Debug.Log ("Play AdColony Video");
			AdColony.ShowVideoAd(zoneID);
		}
		else
		{
			Debug.Log ("Video Not Available");
		}
	}

	private void OnVideoFinished (bool ad_was_shown)
	{
		Debug.Log ("On Video Finished");

		// Once ChangeListenersWhenQuit has run, the next finished video closes the game, even when
		// no ad was actually shown.
		if (shouldQuit) {
			Application.Quit ();
		}
	}


	private void OnV4VCResult (bool success, string name, int amount)
	{
		if (success) {
			// The grant is always 50, whatever amount the result reports.
			adsController.AddRewards(50);
		} else {
			ShowMessage ();

		}
	}

	public void ChangeListenersWhenQuit()
	{
		shouldQuit = true;
	}
	private void ShowMessage()
	{
		AndroidToast.ShowToastNotification ("Please watch the video completely to earn rewards");
	}
}
