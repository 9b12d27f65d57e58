using UnityEngine;

public class ControllItemPoint : MonoBehaviour
{

    public string type;

    public GameObject graphic;

    public int score;

    private bool collected;

    // Use this for initialization
    void Start()
    {
        // A score of 0 counts as unset and falls back to 1 point.
        if (score == 0)
            score = 1;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        // Only the first entry collects; later overlaps before the collected animation destroys the
        // item add nothing.
        if (!collected && (other.tag == "player" || other.tag == "rotate"))
        {
            collected = true;
			GameObject.Find("GameManagement").SendMessage ("OnSetItemPoint", type);
			GameObject.Find("GameManagement").SendMessage ("OnAddScores", score);
			graphic.SendMessage ("OnSetRowNumber", 1);
        }
    }

    void OnDestroySelf()
    {
        Destroy(gameObject);
    }
}
