using UnityEngine;

/// <summary>
/// GameController's summon panel, with its child "Image" showing the summoned suit.
/// </summary>
public class SummonPanelController : MonoBehaviour {
	private Animator animator;

	void Awake () {
		animator = GetComponent<Animator> ();
	}

	public void AnimateSlideIn(){
		animator.SetTrigger ("slideIn");
	}
}
