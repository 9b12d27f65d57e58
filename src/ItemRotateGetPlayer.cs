/*
 * A pickup: on contact with a "player" tag it removes itself and asks GameManagement for item
 * audio and the rotate skill.
 */
using UnityEngine;

public class ItemRotateGetPlayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "player")
        {
			 
            Destroy(this.gameObject);
		 	GameObject.Find("GameManagement").SendMessage("INeedAudioFoodItem");
			GameObject.Find("GameManagement").SendMessage("OnCallSkillRotatePlayer");
		   

        }
    }


}
