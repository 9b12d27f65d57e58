/*
 * Moves this object 0.25 units along its local x each physics step while its world x is below 11,
 * then destroys it.
 */
using UnityEngine;

public class ControllSkillDragon : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		if(this.transform.position.x < 11)
		{
			this.transform.Translate(0.250f,0f,0f);
			
		}else{
			Destroy(this.gameObject);
		}

	}
	
	void OnDestroySelf(){
		
		
	}
}
