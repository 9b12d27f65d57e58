using UnityEngine;

/// <summary>
/// Sits on the object tagged BGAudio; clickAudio holds the click sound, click2Audio the back button's.
/// </summary>
public class BGAudioController : MonoBehaviour {
	public AudioSource clickAudio;
	public AudioSource click2Audio;

	public void CallClickAudio(){
		clickAudio.Play ();
	}

	public void CallClick2Audio(){
		click2Audio.Play ();
	}
}
