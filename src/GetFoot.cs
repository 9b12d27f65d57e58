/*
 * On touching a "checkfoot" trigger, switches the Graphic child to row 1 and asks the root to play
 * the jump audio.
 */
using UnityEngine;

public class GetFoot : MonoBehaviour {

	bool hasRoad = false;
	

	void OnTriggerEnter(Collider other) {
	  if(other.tag == "checkfoot"){
		   
		  transform.root.Find("Graphic").SendMessage("OnSetRowNumber",1);
			  transform.root.SendMessage("OnActAudioJump");
	  }
		
	}
}
