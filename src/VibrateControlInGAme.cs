using UnityEngine;

public class VibrateControlInGAme : MonoBehaviour {
	private bool hasVibrate;
	
	// Use this for initialization
	void Start () {
		// Vibration stays off unless the "vibrate" key exists and equals 1.
		if (PlayerPrefs.HasKey ("vibrate")) {
			if (PlayerPrefs.GetInt ("vibrate") == 1) {
				hasVibrate = true;
			} else {
				hasVibrate = false;
			}
		}
	}
	
	public void OnCallVibrate() {
		if (hasVibrate) {
			Handheld.Vibrate ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
