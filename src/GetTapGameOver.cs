/*
 * Loads the "InTotal" scene when a touch-began message arrives.
 */
using UnityEngine;

public class GetTapGameOver : MonoBehaviour {

	void OnTouchBegan () {
		Application.LoadLevel("InTotal");
	}
}
