using UnityEngine;

public class ShakeCamera : MonoBehaviour {
	
	public Transform camTransform;
		
	// How long the object should shake for.
	public float shake = 0f;
		
	// Amplitude of the shake. A larger value shakes the camera harder.
	public float shakeAmount = 0.7f;
	public float decreaseFactor = 1.0f;
	
	Vector3 originalPos;
	
	void Awake()
	{
		if (camTransform == null)
		{
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}
	void OnEnable()
	{
		originalPos = camTransform.localPosition;
	}
	
	/// <summary>
	/// Each call adds 2 s, so overlapping shakes extend each other. SendMessage logs an error if
	/// nothing on this object handles INeedAudioSk.
	/// </summary>
	void OnSetShake() {
		gameObject.SendMessage ("INeedAudioSk");
		shake += 2.0f;
	}
	
	void Update()
	{
		if (shake > 0)
		{
			
			GameObject.Find("VirateController").SendMessage("OnCallVibrate");
			
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			
			// With decreaseFactor 1, each call's 2 s lasts 2 s of play time.
			shake -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			shake = 0f;
			camTransform.localPosition = originalPos;
		}
	}
	
}
