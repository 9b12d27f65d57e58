/*
 * Drives the background AudioSource on this object. Pause and resume pass straight through to it.
 * A stop request fades the volume down in steps and never halts playback.
 */
using UnityEngine;
using System.Collections;

public class AudioBGInGame : MonoBehaviour {
	
	private bool hasMute;
	
	AudioSource audioSource;
	
	void Start () {
		audioSource = gameObject.GetComponent<AudioSource>();
	}

	public void OnAudioPaused() {
		audioSource.Pause ();
	}
	
	public void OnAudioResumed() {
		audioSource.UnPause();
	}

	public void OnAudioStopped() {
		StartCoroutine (FadeOutAudio ());
	}
	
	IEnumerator FadeOutAudio() {
		
		yield return new WaitForSeconds(1);
		
		// After a one-second wait the volume steps 0.9, 0.8 … 0.2, eight steps half a second
		// apart. It then rests at 0.05 while the track keeps playing.
		for(int i=9; i > 1; --i) {
			
			audioSource.volume = i * .1f;
			yield return new WaitForSeconds(.5f);
			
		}
		
		audioSource.volume = .05f;
		
	}
}
