/*
 * Offers diamonds for watching a reward video: ShowDialog opens a native Android yes/no dialog,
 * and a YES answer asks the ads controller to play a reward video, while NO does nothing. A
 * matching handler takes results from an iOS dialog.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class WatchVideoController : MonoBehaviour {
	public ItemPnlController itemPanelController;
	public ShopPanelController shopPanelController;
	private AdsController adsController;

	ObscuredInt diamonds;
	// Use this for initialization
	void Awake() {
		// If no object has the "AdsManager" tag, this line throws on the null result.
		adsController = GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsController>();
	}

	public void ShowDialog()
	{
		var dialog = AndroidDialog.Create("Get +50 Diamonds", "Watch Full Video and get the rewards");
		dialog.ActionComplete += OnRewardVideoDialog;
	}

	void OnRewardVideoDialog(AndroidDialogResult result)
	{
		switch(result)
		{
		case AndroidDialogResult.YES:
			adsController.ShowRewardVideoAds();
			break;
			
		case AndroidDialogResult.NO:
			break;
			
		}
	}

	void OniOSRewardVideoDialog(IOSDialogResult result) {
		switch(result) {
		case IOSDialogResult.YES:
			adsController.ShowRewardVideoAds();
			break;
			
		case IOSDialogResult.NO:
			break;
		}
	}
}
