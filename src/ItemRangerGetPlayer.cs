/*
 * A pickup: on contact with a "player" or "rotate" tag it requests item audio, removes itself, and
 * sends quantity to GameManagement as OnGetRangerWeapon.
 */
using UnityEngine;

public class ItemRangerGetPlayer : MonoBehaviour {

	public int quantity = 0;
	public int score = 0;
	

	void Start () {
		if(score == 0)score = 20;
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "player" || other.tag == "rotate")
        {
			 GameObject.Find("GameManagement").SendMessage("INeedAudioFoodItem");
            // Destroy is deferred to the end of the frame, so the message below is still sent.
            Destroy(this.gameObject);
			GameObject.Find("GameManagement").SendMessage("OnGetRangerWeapon",quantity);

        }
    }
}
