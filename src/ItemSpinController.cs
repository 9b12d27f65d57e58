/*
 * A pickup that moves along x each physics step and is destroyed past x = -25. When the
 * Arachno-tagged player touches it, it plays a sound and starts the spinning skill through
 * GameController.
 */
using UnityEngine;

public class ItemSpinController : BaseBehaviour {
	public float speed;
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
		// Ignored while already spinning, so a second spinning skill is not instantiated during
		// one.
		if (other.tag == "Arachno" && !gameController.isSpinning) {
			audioController.OnItemAmmoAudio();
			gameController.OnPlayerSpinsCalled();
			Destroy(gameObject);
		}
	}
}
