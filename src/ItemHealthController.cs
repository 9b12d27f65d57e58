/*
 * A pickup that moves along x each physics step, scaled by time.timeScale, and is destroyed past x
 * = -25. When a collider tagged Spin or Arachno touches it, it plays a sound, heals the player by
 * healthRecover and destroys itself.
 */
using UnityEngine;

public class ItemHealthController : BaseBehaviour {
	public float speed;
	public int healthRecover;
	private AudioController audioController;
	private GameController gameController;
	private ArachnoController playerController;

	void Awake(){
		audioController = GameObject.FindGameObjectWithTag ("Audio").GetComponent<AudioController> ();
		gameController = GameObject.FindGameObjectWithTag ("Manager").GetComponent<GameController> ();
	}

	void FixedUpdate () {
		if (transform.position.x > -25f) {
			transform.Translate (speed * time.timeScale, 0, 0);
		} else {
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "Spin" || other.tag == "Arachno") {
			audioController.OnItemAmmoAudio();
			// A Spin-tagged collider without ArachnoController still consumes the item but heals
			// nothing.
			playerController = other.GetComponent<ArachnoController>();
			if(playerController){
				playerController.OnGetHealthItem(healthRecover);
			}
			Destroy(gameObject);
		}
	}
}
