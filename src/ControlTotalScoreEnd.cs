/*
 * Loads the last run's distance and the saved best from ES2. When ES2 has no best, it takes the
 * PlayerPrefs value instead and saves that to ES2. It raises the best if the run beat it, then
 * shows both numbers.
 */
using UnityEngine;

public class ControlTotalScoreEnd : MonoBehaviour {
	public GameObject current;
	public GameObject high;

	private int highS;
	private int curS;

	// Use this for initialization
	void Start () {
		if(ES2.Exists("distance"))
		{
			curS = ES2.Load<int>("distance");
		}

		if(ES2.Exists("high"))
		{
			highS = ES2.Load<int>("high");
		}
		else
		{
			if(PlayerPrefs.HasKey("high"))
			{
				highS = PlayerPrefs.GetInt("high");
			}
			else
			{
				// If neither store holds a best, the current run becomes the best.
				highS = curS;
			}
			ES2.Save(highS,"high");
		}

		if(highS < curS)
		{
			highS = curS;
			ES2.Save(highS,"high");
		}
	}

	void OnGUI()
	{
		if(current)
		{
			current.GetComponent<GUIText>().text = curS.ToString();
		}
		
		if(high)
		{
			high.GetComponent<GUIText>().text = highS.ToString();
		}
	}
}
