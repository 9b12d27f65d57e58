/*
 * When a collider tagged "player" enters, reports the hurt to GameManagement and tells that
 * collider to destroy itself.
 */
using UnityEngine;

public class GetTrap : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
	
		if(other.tag == "player"){
			GameObject.Find("GameManagement").SendMessage("OnHurtPlayer");
			other.SendMessage("OnDestroySelf");
		}
	}
}
