/*
 * Awake reads the saved best score under key "high", and Start shows a medal in each slot whose
 * threshold that score reaches. The two public methods slide the panel in and out through Animator
 * triggers.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;


public class AchievementPanelController : MonoBehaviour {
    public Image[] medalImages;

    public Sprite[] medals;

    private Animator animator;
    ObscuredInt highscore;
 
    void Awake()
    {
        highscore = ObscuredPrefs.GetInt("high", 0);
        animator = GetComponent<Animator>();
    }

    // Use this for initialization
    void Start () {
        CheckHighscore();
    }
	
    /// <summary>
    /// Each threshold is checked on its own, so every medal up to the highest one reached is shown.
    /// For example, 12000 fills slots 0 to 2. Both arrays need at least five entries.
    /// </summary>
    void CheckHighscore()
    {
        if (highscore >= 2000)
        {
            medalImages[0].sprite = medals[0];
        }
        if (highscore >= 5000)
        {
            medalImages[1].sprite = medals[1];
        }
        if (highscore >= 10000)
        {
            medalImages[2].sprite = medals[2];
        }
        if (highscore >= 20000)
        {
            medalImages[3].sprite = medals[3];
        }
        if (highscore >= 50000)
        {
            medalImages[4].sprite = medals[4];
        }        
    }

    public void AnimateSlideIn()
    {
        animator.SetTrigger("slideIn");
    }

    public void AnimateSlideOut()
    {
        animator.SetTrigger("slideOut");
    }
}
