/*
 * Checks 2D trigger contacts for whether the other collider carries the Enemies tag.
 */
using UnityEngine;

public class MeleeWeaponController : MonoBehaviour {
	Animator meleeAnimator;

	void OnTriggerEnter2D(Collider2D other){
		
		if (other.tag == "Enemies") {
		}
	}

	void Awake () {

	}

	void Start () {
	
	}
}
