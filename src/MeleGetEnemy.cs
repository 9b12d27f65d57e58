/*
 * Melee hit box: any collider tagged enemy that enters it is told to destroy itself.
 */
using UnityEngine;

public class MeleGetEnemy : MonoBehaviour {
	void OnTriggerEnter(Collider other) {
		if(other.tag=="enemy"){
            other.SendMessage("OnDestroySelf");
		}
	}
}
