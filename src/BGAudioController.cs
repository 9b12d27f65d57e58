using UnityEngine;

/// <summary>
/// Sits on the object tagged BGAudio; clickAudio is the source holding the click sound.
/// </summary>
public class BGAudioController : MonoBehaviour {
	public AudioSource clickAudio;

	public void CallClickAudio(){
		clickAudio.Play ();
	}
}
