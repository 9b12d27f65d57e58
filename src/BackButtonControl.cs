/*
 * Fades a GUITexture button on touch. On release it plays a click, restores its tint and loads the
 * MainScreen scene.
 */
using UnityEngine;

public class BackButtonControl : MonoBehaviour {

	void OnTouchBegan() {
		GetComponent<GUITexture>().color = new Color(.5f, .5f, .5f, 0f);
	}

	void OnTouchEnded() {

		GameObject.Find ("AudioController").SendMessage ("CallClick2Audio");
		GetComponent<GUITexture>().color = new Color(.5f,.5f,.5f,.5f);
		Application.LoadLevel ("MainScreen");
			    
	}
}
