using UnityEngine;

public class GetTouchWave : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The q key mirrors the touch; both ask the root for skill 1.
		if(Input.GetKeyDown("q")){
			transform.root.SendMessage("OnCallSpecialSkill",1);
		}
	}

    void OnTouchBegan()
    {

        transform.root.SendMessage("OnCallSpecialSkill",1);

    }


}
