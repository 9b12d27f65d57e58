/*
 * Fires the hurt trigger on this panel's Animator when GameController reports player damage.
 */
using UnityEngine;

public class HurtPanelController : MonoBehaviour {
	private Animator anim;

	void Start () {
		anim = GetComponent<Animator> ();
	}

	void Update () {

	}

	public void PlayHurtAnimation(){
		anim.SetTrigger ("hurt");
	}

	public void OnAnimationFinished(){

	}
}
