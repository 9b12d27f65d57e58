/*
 * On touch, hides the texture and loads the MainScreen scene.
 */
using UnityEngine;

public class GetTouchMenu : MonoBehaviour {

	void OnTouchBegan () {

		gameObject.GetComponent<GUITexture>().color = new Color (0.5f,0.5f,0.5f,0);
		Application.LoadLevel("MainScreen");
	}

	void OnTouchEndedAnyWhere(){
	
	}
}
