using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The menu's manager; AdsController hands it the diamonds a rewarded video earns.
/// </summary>
public class ControlBGManager : MonoBehaviour {
	public Text diamondsText;

	public void AddDiamonds(int amount){
		int diamonds = ObscuredPrefs.GetInt ("diamonds", 0) + amount;
		ObscuredPrefs.SetInt ("diamonds", diamonds);
		ObscuredPrefs.Save ();
		diamondsText.text = diamonds.ToString ();
	}
}
