/*
 * Hides each medal whose distance threshold is above the stored best distance. The best comes from
 * ES2 storage. When ES2 has no entry, it is read from PlayerPrefs with a default of 0 and saved
 * into ES2.
 */
using UnityEngine;

public class MedalsController : MonoBehaviour {

	public GameObject beginnerMedal;
	public GameObject noviceMedal;
	public GameObject advancedMedal;
	public GameObject expertMedal;
	public GameObject legendMedal;

	public int beginnerDistance;
	public int noviceDistance;
	public int advancedDistance;
	public int expertDistance;
	public int legendDistance;

	// Use this for initialization
	void Start () {

		int high = 0;


		if (ES2.Exists("high"))
		{
			high = ES2.Load<int>("high");

		}
		else {
			high = PlayerPrefs.GetInt("high", 0);
			ES2.Save(high, "high");
		}

		// Each threshold is checked on its own, and a best equal to a threshold keeps that medal.
		// For example, with best 500 and thresholds 100, 300, 600, 1000 and 2000, only the first
		// two medals stay visible.
		if (high < beginnerDistance) {
			beginnerMedal.SetActive(false);
		}
		if (high < noviceDistance) {
			noviceMedal.SetActive(false);
		}
		if (high < advancedDistance) {
			advancedMedal.SetActive(false);
		}
		if (high < expertDistance) {
			expertMedal.SetActive(false);
		}
		if (high < legendDistance) {
			legendMedal.SetActive(false);
		}
	
	}
	


}
