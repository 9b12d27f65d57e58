/*
 * On Awake, stores the ArachnoController of the object tagged Arachno and passes the melee
 * animation's finish event on to it.
 */
using UnityEngine;

public class MeleeGraphic : MonoBehaviour {
	public ArachnoController playerController;

	void Awake(){
		playerController = GameObject.FindGameObjectWithTag ("Arachno").GetComponent<ArachnoController> ();
	}

	void Start () {
	}
	
	void Update () {
	
	}

	public void MeleeAnimationFinished(){
		playerController.MeleeAttackFinished ();
	}
}
