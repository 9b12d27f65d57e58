using UnityEngine;

public class FlipTexture : MonoBehaviour {
	float x; float y; float z;
	Vector3 v;
	void Start () {
		v = transform.localScale;
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown("f")){
			OnFlip();	
		}
	}
	
	/// <summary>
	/// Flips the sign of the current x scale and keeps the y and z captured in Start.
	/// </summary>
	void OnFlip(){
		x = transform.localScale.x;
		v.x = -x;
		transform.localScale = v;
	}
}
