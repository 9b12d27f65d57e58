/*
 * Fires the Animator's "fadeIn" trigger. The Animator is only set once Start has run.
 */
using UnityEngine;

public class TitleController : MonoBehaviour {

    private Animator animator;

    // Use this for initialization
    void Start () {
        animator = GetComponent<Animator>();
	}

    public void StartFadeIn()
    {
        animator.SetTrigger("fadeIn");
    }
}
