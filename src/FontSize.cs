/*
 * Sets the GUIText font size to the screen width divided by percent, using 15 when percent is 0;
 * the size is computed once in Start.
 */
using UnityEngine;

public class FontSize : MonoBehaviour {

	public float  percent = 0f;
	int size;
	void Start () {
		if(percent == 0f) percent = 15f;
		size = Mathf.FloorToInt(Screen.width / percent);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
					
	void OnGUI() {
		GetComponent<GUIText>().fontSize= size;
	}
}
