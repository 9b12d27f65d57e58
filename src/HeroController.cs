/*
 * Caches the Animator in Start and fires its "slide" trigger on request.
 */
using UnityEngine;

public class HeroController : MonoBehaviour {

    private Animator animator;

	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
    }

    public void StartAnimation()
    {
        animator.SetTrigger("slide");
    }
}
