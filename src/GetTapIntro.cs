/*
 * Pulses the GUITexture alpha between 0 and 0.5 in steps of 0.025 on each OnGUI call, and forwards
 * a touch to the parent as OnTapIntro.
 */
using UnityEngine;

public class GetTapIntro : MonoBehaviour {

	float opacity= 0f;
	bool change = false;
	void Start () {
		
	}
	
	void OnGUI () {
		if(!change){	
		if(opacity > 0f)opacity -= 0.025f;	
		else change = true;
		}else{
			if(opacity < 0.5f)opacity += 0.025f;
			else change = false;
		}
	    GetComponent<GUITexture>().color = new Color(0.5f,0.5f,0.5f,opacity);
	}

    void OnTouchBegan()
    {
		
       transform.parent.SendMessage("OnTapIntro");

    }

}
