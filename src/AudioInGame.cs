/*
 * Plays one clip from an inspector-set list on this object's AudioSource. Callers choose a clip by
 * a 1-based index and then request playback. The next Update restarts the source with that clip.
 */
using UnityEngine;

public class AudioInGame : MonoBehaviour {

	public AudioClip[] clips;
	private AudioClip currentClip;

	private AudioSource audioGame;
	
	private bool hasPlay;
	private bool hasMute;
	
	void Start () {
		hasPlay = false;
		audioGame = gameObject.GetComponent<AudioSource>();
		// An empty clips array makes this index throw, so at least one clip must be assigned.
		currentClip = clips [0];
	}
	
	void Update () {
		if (hasPlay) {
			hasPlay = false;
			if (audioGame.isPlaying) {
				audioGame.Stop ();
			}
			audioGame.clip = OnGetClip();
			audioGame.Play ();
		}
	}

	public void OnSetClip(int t) {
		int i = 0;
		// The counter is incremented before the compare, so t = 1 selects clips[0]; zero, negative
		// or too-large values leave the current clip as it was.
		foreach (AudioClip tclip in clips) {
			i += 1;
			if (t == i) {
				currentClip = tclip;
			}
		}
	}

	public AudioClip OnGetClip() {
		return currentClip;
	}
	
	public void OnSetHasPlay() {
		if (!hasPlay) {
			hasPlay = true;
		}
	}

	public void OnSetStop() {
		audioGame.Stop ();
	}
}
