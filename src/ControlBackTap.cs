/*
 * A back button. It hides its texture while pressed and restores it on release. On release it also
 * plays a click and sends false to the root object. Pressing the b key does the same.
 */
using UnityEngine;

public class ControlBackTap : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnTouchBegan() {
		GetComponent<GUITexture>().color = new Color (0.5f,0.5f,0.5f,0);
	}

	void OnTouchEnded() {
		GameObject.Find("AudioController").SendMessage("CallClickAudio");
		transform.root.SendMessage("OnSetHasChanged",false);
	}

	void OnTouchEndedAnyWhere() {
		GetComponent<GUITexture>().color = new Color (0.5f,0.5f,0.5f,0.5f);
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown("b")) {
			OnTouchEnded();
		}
	}
}
