/*
 * Plays a chosen clip from the clips array on this object's AudioSource, starting on the next
 * frame after a play request, and only if nothing is already playing. Start selects the first clip
 * and mutes the source from PlayerPrefs.
 */
using UnityEngine;

public class BossAudio : MonoBehaviour {

	public AudioClip[] clips;
	public bool autoMute;
	private AudioClip currentClip;

	private AudioSource audioGame;
	private bool hasPlay;
	private bool hasMute;

	void Start(){
		hasPlay = false;
	
		audioGame = gameObject.GetComponent<AudioSource>();	

		currentClip = clips[0];

		// Mute stays off when autoMute is false or the "audio" key is absent; only a stored value
		// other than 1 mutes.
		if(autoMute)
		{
			if(PlayerPrefs.HasKey("audio")){
				if(PlayerPrefs.GetInt("audio")==1)
				{
					hasMute = false;
				}
				else
				{
					hasMute = true;
				}
			}
		}

		if(hasMute)
		{
			audioGame.mute = true;
		}
		else
		{
			audioGame.mute = false;
		}
	}

	void Update () {	
		if(hasPlay)
		{
			// The request is cleared even when the source is busy, so that request is dropped
			// rather than queued.
			hasPlay = false;
			
			if(!audioGame.isPlaying){
				audioGame.clip = OnGetClip();
				audioGame.Play();
			}
		}
	}
	
	public void OnSetClip(int t)
	{
		int i = 0;
		// The index is 1-based: t=1 selects clips[0], and t=0 or t above the clip count leaves the
		// current clip unchanged.
		foreach(AudioClip _clip in clips)
		{
			i++;
			if(t==i)
			{
				currentClip = _clip;	
			}
		}
	}
	
	public AudioClip OnGetClip()
	{
		return currentClip;
	}

	public void OnSetHasPlay()
	{
		if(!hasPlay)
		{
			hasPlay = true;
		}	
	}

	public void OnSetStop()
	{
		audioGame.Stop();
	}

}
