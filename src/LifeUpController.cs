/*
 * Moves upward each frame by speed times time.timeScale and destroys itself once more than delay
 * (1 s) of time.time has passed since Start.
 */
using UnityEngine;

public class LifeUpController : BaseBehaviour {
	private float currentTime;
	private float lastTime;
	public float speed = 0.05f;
	private float delay = 1f;

	void Start () {
		lastTime = time.time;
	}

	void Update () {
		currentTime = time.time;
		if (currentTime - lastTime > delay) {
			Destroy(gameObject);
		} else {
			transform.Translate (0, (speed * time.timeScale), 0);
		}
	}
}
