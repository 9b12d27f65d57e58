using UnityEngine;

public class FlipTexture : MonoBehaviour {
	Vector3 scale;
	void Start () {
		scale = transform.localScale;
	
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
		scale.x = -transform.localScale.x;
		transform.localScale = scale;
	}
}
