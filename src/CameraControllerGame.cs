/*
 * Follows the object tagged Arachno with smoothed motion and keeps it at 20% across and halfway up
 * the viewport. The camera's height is clamped to clampYMin..clampYMax. It also runs a decaying
 * earthquake shake that triggers vibration and background audio. The target is searched for each
 * physics step until found, unless OnGameIsEnded(true) has been called.
 */
using UnityEngine;

public class CameraControllerGame : MonoBehaviour {
	
	public float smooth = 10f;
	public float clampYMax = 2.5f;
	
	public float clampYMin = -1.0f;
	private Transform player;
	
	public bool gameEnded;
	
	private Camera mainCam;
	
	//earth quake
	public float shakeTime;
	public float shakeAmount = 0.7F;
	public float decreaseFactor = 1.0F;
	
	Transform cameraTransform;
	private AudioController audioController;

	private Vector3 newPos;
	
	void Awake () {
		
		mainCam = GetComponent<Camera>();

		if (!cameraTransform)
		{
			cameraTransform = transform;
		}

		audioController = GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioController>();

	}
	
	void FixedUpdate () {

		if (!player && !gameEnded) {
			GameObject arachno = GameObject.FindGameObjectWithTag ("Arachno");
			if (arachno) player = arachno.transform;
		}


		if (player) {
			Vector3 WP = mainCam.WorldToViewportPoint(player.position);
			// move is the world offset from the viewport point (0.2, 0.5) at the player's depth to
			// the player. Adding it to the camera position would put the player exactly there.
			Vector3 move = player.position - mainCam.ViewportToWorldPoint(new Vector3(.2f,.5f, WP.z));  
			
			Vector3 newPosition = new Vector3(transform.position.x + move.x , Mathf.Clamp(transform.position.y + move.y , clampYMin, clampYMax), transform.position.z + move.z);  
			// Lerp closes a fraction smooth*deltaTime of the gap per step. With smooth 10 and a
			// 0.02 s step, that is 20%.
			transform.position = Vector3.Lerp(transform.position,newPosition,smooth*Time.deltaTime);
			
		}
		
	}
	void Update() {
		if (shakeTime > 0)
		{
			GameObject.Find("VibrateController").GetComponent<VibrateControlInGAme>().OnCallVibrate();
			cameraTransform.localPosition += Random.insideUnitSphere * shakeAmount;
			
			// Each frame adds a random offset of up to shakeAmount to the local position. With
			// decreaseFactor 1, the 1.5 set by OnShakeCamera lasts about 1.5 seconds.
			shakeTime -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			shakeTime = 0f;
		}
	}
	public void OnGameIsEnded(bool gameEnd) {
		gameEnded = gameEnd;
	}

	public void OnShakeCamera() {
		audioController.OnBGEarthquakeAudio();
		shakeTime = 1.5f;
	}


	
}
