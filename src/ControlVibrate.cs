/*
 * A vibration toggle saved in PlayerPrefs "vibrate" (1 means on, 0 means off). When the key is
 * missing, vibration counts as on. The texture is hidden while vibration is off.
 */
using UnityEngine;

public class ControlVibrate : MonoBehaviour {
	/// <summary>
	/// check is true while vibration is off, and Start sets it from the saved value.
	/// </summary>
	private bool check;
	private bool hasVibrate;
	// Use this for initialization
	void Start () {
        if (PlayerPrefs.HasKey("vibrate")) {
            if (PlayerPrefs.GetInt("vibrate") ==1 ) {
                hasVibrate = true;
            }
            else
            {
                hasVibrate = false;
            }

        }
        else
        {
            hasVibrate = true;
        }

		if(!hasVibrate){
			check = true;
	  		GetComponent<GUITexture>().color = new Color(0.5f,0.5f,0.5f,0);
		}

	}
	
	void OnTouchBegan () {
		GameObject.Find("AudioController").SendMessage("CallClickAudio");
		if(!check){
			check = true;
			GetComponent<GUITexture>().color = new Color(0.5f,0.5f,0.5f,0);	
			PlayerPrefs.SetInt("vibrate",0);		
		}
		else{
			check = false;
			GetComponent<GUITexture>().color = new Color(0.5f,0.5f,0.5f,0.6f);
			// Turning vibration on makes the device vibrate once right away.
			Handheld.Vibrate();
			PlayerPrefs.SetInt("vibrate",1);
		}
		PlayerPrefs.Save();
	}
}
