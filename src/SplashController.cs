using UnityEngine;

public class SplashController : MonoBehaviour {

	public GameObject adsManager;
	public float waitTime;

	private AdsController adsController;
	private float startTime;

	// Use this for initialization
	void Awake () {

	}
	void Start () {
		// Zero, which is the value when nothing is set in the Inspector, falls back to 3 seconds.
		if (waitTime == 0) {
			waitTime = 3;
		}
		// Time.time counts from game start, so the elapsed splash time is measured from here.
		startTime = Time.time;

	}
	
	// Update is called once per frame
	void Update () {
	
		if (Time.time - startTime >= waitTime)
		{
			Application.LoadLevel("Menu1");
		}
	}
}
