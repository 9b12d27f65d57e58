/*
 * Shows a single medal for a given score, using the sprite of the highest threshold reached, and
 * hides the medal below 2000.
 */
using UnityEngine;
using UnityEngine.UI;


public class BestRunController : MonoBehaviour {
    public GameObject highScorePanel;
    public GameObject medal;
    public Sprite[] medalsList;

    private Image medalImage;

    void Awake () {

        medalImage = medal.GetComponent<Image>();

    }
	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// The inner checks run from the lowest threshold up, so each match overwrites the sprite set
    /// before it. For example, 25000 sets index 0, then 1, 2 and 3, and ends on 3. A score under
    /// 2000 only hides the image and leaves its old sprite in place.
    /// </summary>
    public void ChangeMedalImage(int highScore)
    {
        if (highScore >= 2000)
        {
            medalImage.sprite = medalsList[0];
            medalImage.enabled = true;
            if (highScore >= 5000)
            {
                medalImage.sprite = medalsList[1];
                medalImage.enabled = true;
            }
            if (highScore >= 10000)
            {
                medalImage.sprite = medalsList[2];
                medalImage.enabled = true;
            }
            if (highScore >= 20000)
            {
                medalImage.sprite = medalsList[3];
                medalImage.enabled = true;
            }
            if (highScore >= 50000)
            {
                medalImage.sprite = medalsList[4];
                medalImage.enabled = true;
            }
        }
        else
        {
            medalImage.enabled = false;
        }
    }
}
