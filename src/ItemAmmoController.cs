/*
 * A pickup that moves along x each physics step, scaled by time.timeScale, and is destroyed past x
 * = -25. When a collider tagged Spin or Arachno touches it, it plays a sound, adds ammoQuantity
 * through GameController.OnGetAmmo and destroys itself.
 */
using UnityEngine;

public class ItemAmmoController : BaseBehaviour {
	public float speed;
	public int ammoQuantity;
	private AudioController audioController;
	private GameController gameController;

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
			gameController.OnGetAmmo(ammoQuantity);
			Destroy(gameObject);
		}
	}
}
