/*
 * Keeps the diamond count: loads it from ES2 at start and saves it once after OnHasGameOver.
 * OnAddScores raises the count and OnGUI refreshes both labels.
 */
using UnityEngine;

public class ControlScores : MonoBehaviour
{
    private int orbs;
    private int totals;

    public GameObject scoreText;
    public GameObject orbsText;

    private bool hasSetText;
    private bool hasGameOver;
    private bool hasSavedOrbs;

    // Use this for initialization
    void Start()
    {
        orbs = 0;

        // With no ES2 entry, the PlayerPrefs value (default 0) is copied into ES2 once.
        if (ES2.Exists("diamonds"))
        {
            orbs = ES2.Load<int>("diamonds");
        }
        else
        {
            orbs = PlayerPrefs.GetInt("diamonds", 0);
            ES2.Save(orbs, "diamonds");
        }


        totals = 0;
        hasGameOver = false;
        hasSavedOrbs = false;
    }

    void OnGUI()
    {
        // totals climbs by one per OnGUI call toward orbs, and each step rewrites both labels with
        // orbs. Starting from 120 diamonds this takes 120 calls; after that the labels change only
        // when orbs grows.
        if (totals < orbs)
        {
            totals++;
            if (totals > orbs)
                totals = orbs;

            hasSetText = true;
        }

        if (hasSetText)
        {
            hasSetText = false;
            scoreText.GetComponent<GUIText>().text = "" + orbs;

            orbsText.GetComponent<GUIText>().text = "" + orbs;
        }

        if(hasGameOver && !hasSavedOrbs)
        {
            hasSavedOrbs = true;
            ES2.Save(orbs, "diamonds");
        }
    }

    public void OnAddScores(int c)
    {
        orbs += c;
        OnSaveScore();
    }

    void OnSaveScore()
    {

    }

    public void OnHasGameOver()
    {
        hasGameOver = true;
    }

}
