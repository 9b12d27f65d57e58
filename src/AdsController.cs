/*
 * Chooses which ad network serves each interstitial, rewarded video or revive video, and passes
 * completed-video rewards back into the game. It holds the AdMob, Unity Ads, Chartboost and
 * AdColony controllers. ShowInterstitialAds and ShowRewardVideoAds ask each network whether an ad
 * is loaded and whether its shouldLoad flag is on, and fall through a weighted, fixed order until
 * one is shown. Awake reads purchase state and the running interstitial count from ES2 storage,
 * and the count is saved back on every counted request. The network controllers call AddRewards
 * and RevivePlayer when a video completes, and these forward to the menu and game-over
 * controllers.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsController : MonoBehaviour {

	public AdmobController admobController;
	public UnityAdsController unityController;
	public ChartboostController chartboostController;
	public AdColonyController colonyController;
	public ControlBGManager menu2Controller;
	public GameOverController gameoverController;

	public Button watchAdsButton;

	public bool chartboostVideoAds;
	public bool buttonHasChanged;
	[Tooltip ("Should the game show chartboost ads or not")]
	public bool shouldLoadChartboost;
	[Tooltip ("Should the game show admob ads or not")]
	public bool shouldLoadAdmob;
	[Tooltip ("Should the game show unity ads or not")]
	public bool shouldLoadUnityAds;
	[Tooltip ("Should the game show adcolony ads or not")]
	public bool shouldLoadAdColony;
	/// <summary>
	/// Above 1, only every Nth counted request may show an ad; with 3, that is requests 3, 6, 9 and
	/// so on. A value of 0, 1 or below bypasses the counter and tries on every request.
	/// </summary>
	[Tooltip ("Frequency of interstitial ads. 0 and 1 always call interstitials")]
	public int interstitialFrequency;

	public bool rewardVideoIsAvailable;
	public bool rewardedVideoShown;
	public bool reviveVideoIsAvailable;

	private BGAudioController audioController;


	/// <summary>
	/// Loaded from the "bought" key. When true, ShowInterstitialAds and ShowOnlyInterstitialAds
	/// show no interstitial, while rewarded videos are unaffected.
	/// </summary>
	private bool everBought;

	private bool hasClicked;

	/// <summary>
	/// Saved under the "interstitial" key on each counted request, so the every-Nth spacing carries
	/// over between sessions.
	/// </summary>
	private int interstitialsCalled; 


	/// <summary>
	/// On a first run the keys are absent, which gives not bought and a count of zero.
	/// </summary>
	void Awake () {
	
		if (ES2.Exists ("bought")) {//Check if data exist
			everBought = ES2.Load<bool> ("bought");//If does then load it
		} else {
			everBought = false;
		}

		if (ES2.Exists ("interstitial")) {
			interstitialsCalled = ES2.Load<int> ("interstitial");
		} else {
			interstitialsCalled = 0;
		}

		if (GameObject.FindGameObjectWithTag ("BGAudio")) {
			audioController = GameObject.FindGameObjectWithTag ("BGAudio").GetComponent<BGAudioController> ();
		}
		
	}

	void Start () {
		if (watchAdsButton) {
			watchAdsButton.interactable = false;
		}
	}

	/// <summary>
	/// &amp;&amp; binds tighter than ||, so a network counts only when its own flag is on.
	/// Availability is only ever switched on here. A button disabled by RewardedVideoButtonClicked
	/// is therefore re-enabled on the next frame while a video is still loaded.
	/// </summary>
	void Update () {

		if (chartboostController.CheckIfRewardVideoIsLoaded ()&&shouldLoadChartboost ||colonyController.CheckRewardVideo ()&&shouldLoadAdColony ||unityController.IsRewardVideoLoaded()&&shouldLoadUnityAds) {
			if (!hasClicked) {
				rewardVideoIsAvailable = true;
				if (watchAdsButton) {
					watchAdsButton.interactable = true;
				}
			}
		}


	}


	public void ShowInterstitialAds(){
		
		// With frequency 3 and a saved count of 5, the count becomes 6 and is saved, and 6 % 3 ==
		// 0 lets the weighted pick run; counts 7 and 8 show nothing. The count still grows when
		// everBought is true.
		if (interstitialFrequency>1) {//If frequency is more 1, we can calculate it and show
			
			interstitialsCalled ++;
			ES2.Save<int> (interstitialsCalled, "interstitial");
			if (interstitialsCalled%interstitialFrequency == 0&&!everBought) {
				// Integer Random.Range excludes the maximum, so rand is 1 to 9. Values 1–4 try
				// AdMob first, 5–8 try Chartboost first and 9 tries AdColony first, with Unity Ads
				// last in each order. If no enabled network has an ad, nothing is shown.
				int rand = Random.Range (1, 10);

				if (rand <=4) {
					if (admobController.CheckInterstitialIsLoaded ()&&shouldLoadAdmob) {
						admobController.ShowInterstitial ();
					} else if (chartboostController.CheckIfInterstitialIsLoaded ()&&shouldLoadChartboost) {
						chartboostController.ShowInterstitial ();
					} else if(colonyController.CheckInterstitial()&&shouldLoadAdColony) {
						colonyController.ShowInterstitial();
					}else if(unityController.IsInterstitialLoaded() && shouldLoadUnityAds){
						unityController.ShowDefaultInterstitial ();
					}
				} else if (rand<=8) {
					if (chartboostController.CheckIfInterstitialIsLoaded ()&&shouldLoadChartboost) {
						chartboostController.ShowInterstitial ();
					} else if (admobController.CheckInterstitialIsLoaded ()&&shouldLoadAdmob) {
						admobController.ShowInterstitial ();
					} else if(colonyController.CheckInterstitial()&&shouldLoadAdColony) {
						colonyController.ShowInterstitial();
					}else if(unityController.IsInterstitialLoaded() && shouldLoadUnityAds){
						unityController.ShowDefaultInterstitial ();
					}
				} else {
					if (colonyController.CheckInterstitial()&&shouldLoadAdColony) {
						colonyController.ShowInterstitial();
					}else if (chartboostController.CheckIfInterstitialIsLoaded ()&&shouldLoadChartboost) {
						chartboostController.ShowInterstitial ();
					} else if (admobController.CheckInterstitialIsLoaded ()&&shouldLoadAdmob) {
						admobController.ShowInterstitial ();
					}else if(unityController.IsInterstitialLoaded() && shouldLoadUnityAds){
						unityController.ShowDefaultInterstitial ();
					}
				}


			}
		}else if (!everBought) {
			// Same weighted orders as above, applied on every request without touching the saved
			// count.
			int rand = Random.Range (1, 10);

			if (rand <=4) {
				if (admobController.CheckInterstitialIsLoaded ()&&shouldLoadAdmob) {
					admobController.ShowInterstitial ();
				} else if (chartboostController.CheckIfInterstitialIsLoaded ()&&shouldLoadChartboost) {
					chartboostController.ShowInterstitial ();
				}else if(colonyController.CheckInterstitial()&&shouldLoadAdColony) {
					colonyController.ShowInterstitial();
				}else if(unityController.IsInterstitialLoaded() && shouldLoadUnityAds){
					unityController.ShowDefaultInterstitial ();
				} 
			} else if (rand<=8) {
				if (chartboostController.CheckIfInterstitialIsLoaded ()&&shouldLoadChartboost) {
					chartboostController.ShowInterstitial ();
				} else if (admobController.CheckInterstitialIsLoaded ()&&shouldLoadAdmob) {
					admobController.ShowInterstitial ();
				}else if(colonyController.CheckInterstitial()&&shouldLoadAdColony) {
					colonyController.ShowInterstitial();
				} else if(unityController.IsInterstitialLoaded() && shouldLoadUnityAds){
					unityController.ShowDefaultInterstitial ();
				}
			} else {
				if (colonyController.CheckInterstitial()&&shouldLoadAdColony) {
					colonyController.ShowInterstitial();
				}else if (chartboostController.CheckIfInterstitialIsLoaded ()&&shouldLoadChartboost) {
					chartboostController.ShowInterstitial ();
				} else if (admobController.CheckInterstitialIsLoaded ()&&shouldLoadAdmob) {
					admobController.ShowInterstitial ();
				}else if(unityController.IsInterstitialLoaded() && shouldLoadUnityAds){
					unityController.ShowDefaultInterstitial ();
				}
			}
		}

	}

	/// <summary>
	/// A rand of 1–8 out of 1–9 schedules ShowOnlyInterstitialAds after 0.7 seconds, while a 9
	/// skips it. Invoke looks the method up by its string name.
	/// </summary>
	public void ShowInterstitialsWithDelay(){
		int rand = Random.Range (1, 10);

		if(rand <=8){
			Invoke ("ShowOnlyInterstitialAds", 0.7f);

		}
	}

	/// <summary>
	/// Considers only AdMob and Chartboost and does not read their shouldLoad flags. A rand of 1–5
	/// tries AdMob first, 6–9 tries Chartboost first.
	/// </summary>
	public void ShowOnlyInterstitialAds(){

		if (!everBought) {
			int rand = Random.Range (1, 10);

			if (rand <=5) {
				if (admobController.CheckInterstitialIsLoaded ()) {
					admobController.ShowInterstitial ();
				} else if (chartboostController.CheckIfInterstitialIsLoaded ()) {
					chartboostController.ShowInterstitial ();
				} 
			} else {
				if (chartboostController.CheckIfInterstitialIsLoaded ()) {
					chartboostController.ShowInterstitial ();
				} else if (admobController.CheckInterstitialIsLoaded ()) {
					admobController.ShowInterstitial ();
				}
			}
		}
	}

	/// <summary>
	/// A rand of 1–7 tries Chartboost, then AdColony, then Unity Ads; 8–9 starts with AdColony. The
	/// reward is granted later by the chosen network's completion callback.
	/// </summary>
	public void ShowRewardVideoAds(){

		int rand = Random.Range (1, 10);

		if (rand <=7) {
			if (chartboostController.CheckIfRewardVideoIsLoaded ()&&shouldLoadChartboost) {
				chartboostController.ShowRewardedVideo ();
			} else if (colonyController.CheckRewardVideo()&&shouldLoadAdColony) {
				colonyController.ShowRewardedVideo ();
			}else if(unityController.IsRewardVideoLoaded() && shouldLoadUnityAds){
				unityController.ShowRewardedVideoAds();
			}
		} else {
			if (colonyController.CheckRewardVideo()&&shouldLoadAdColony) {
				colonyController.ShowRewardedVideo ();
			} else if (chartboostController.CheckIfRewardVideoIsLoaded ()&&shouldLoadChartboost) {
				chartboostController.ShowRewardedVideo ();
			}else if(unityController.IsRewardVideoLoaded() && shouldLoadUnityAds){
				unityController.ShowRewardedVideoAds();
			}
		}
	}

	/// <summary>
	/// Chartboost only; its completion handler revives the player when the loaded scene is InGame2.
	/// </summary>
	public void ShowReviveVideoAds(){
		if (chartboostController.CheckIfRewardVideoIsLoaded ()&&shouldLoadChartboost) {
			chartboostController.ShowRewardedVideo ();
		} 
	}

	public void ShowMoreApps(){
		audioController.CallClickAudio ();
		if (chartboostController.CheckMoreApps ()) {
			chartboostController.ShowMoreApps ();
		}
	}

	public void ShowChartboostInterstitials(){
		chartboostController.ShowInterstitial ();
		audioController.CallClickAudio ();
	}

	public void ShowAdmobInterstitials(){
		admobController.ShowInterstitial ();
		audioController.CallClickAudio ();
	}

	/// <summary>
	/// Only Chartboost, AdMob and AdColony are consulted here, each together with its flag; Unity
	/// Ads is not.
	/// </summary>
	public bool CheckInterstitialAds(){
	
		if (chartboostController.CheckIfInterstitialIsLoaded ()&&shouldLoadChartboost ||admobController.CheckInterstitialIsLoaded()&&shouldLoadAdmob  || colonyController.CheckInterstitial()&&shouldLoadAdColony) {
			return true;
		}

		return false;
	}


	/// <summary>
	/// Counts Chartboost and AdColony only, whereas Update also counts Unity Ads.
	/// </summary>
	public bool CheckRewardVideoAds(){
	
		if (chartboostController.CheckIfRewardVideoIsLoaded ()&&shouldLoadChartboost||colonyController.CheckRewardVideo()&&shouldLoadAdColony) {
			return true;
		}
		return false;
	}

	public bool CheckReviveVideoAds(){
		if (chartboostController.CheckIfRewardVideoIsLoaded ()&&shouldLoadChartboost) {
			return true;
		}
		return false;
	}

	public bool CheckMoreApps(){
	
		if (chartboostController.CheckMoreApps ()) {
			return true;
		}
	return false;
	}

	/// <summary>
	/// After this, Chartboost quits the app when an interstitial is dismissed, closed or clicked,
	/// and Unity Ads quits when one finishes. An interstitial shown next therefore acts as an exit
	/// ad.
	/// </summary>
	public void ChangeListeners(){//to show interstitial's when quitting the app
		
		admobController.ChangeListenersWhenQuit ();
		chartboostController.ChangeListenersWhenQuit ();
		colonyController.ChangeListenersWhenQuit();
		unityController.ChangeListenersWhenQuit();
	}


	/**
 * Rewarded Video Stuffs
 * */

	public void RewardedVideoButtonClicked(){
	
		ShowRewardVideoAds ();
		watchAdsButton.interactable = false;
	}

	public void MoreAppsClicked(){
	
		chartboostController.ShowMoreApps ();
	}

	public void RewardedVideoHasShown(bool hasShown){
	
		rewardedVideoShown = hasShown;
	}

	/// <summary>
	/// Both shown network callbacks pass 50. Nothing happens if no menu controller is assigned.
	/// </summary>
	public void AddRewards(int rewardAmount){
	
		if (menu2Controller) {
			menu2Controller.AddDiamonds (rewardAmount);
		}
	}

	/// <summary>
	/// Chartboost calls this in place of AddRewards when the InGame2 scene is loaded.
	/// </summary>
	public void RevivePlayer(){
	
		if (gameoverController) {
			gameoverController.OnGameOverHide ();
		}
	}
}
