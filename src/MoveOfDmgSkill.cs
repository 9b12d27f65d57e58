/*
 * Moves this object 0.4 units along its local x each physics step while its world x is below 12.
 */
using UnityEngine;

public class MoveOfDmgSkill : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		if(this.transform.position.x < 12 ){
			this.transform.Translate(0.400f,0f,0f);
			
		}
	}
}
