using UnityEngine;

public class GetTouchDragon : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The w key mirrors the touch for editor testing; both ask the root for skill 2.
		if(Input.GetKeyDown("w")){
			transform.root.SendMessage("OnCallSpecialSkill",2);
		}
	}

    void OnTouchBegan()
    {

        transform.root.SendMessage("OnCallSpecialSkill",2);

    }
	
}
