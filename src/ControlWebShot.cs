/*
 * Handles the ranged attack button, which can be pressed with the s key or by touch. A press sends
 * OnSetRangerWeaponAfterFire and OnSetCastDown true to the root object, and sets up the player's
 * Graphic child with row 3, hasRanger, and 12 fps from the keyboard or 18 from touch. Releasing
 * the button sends OnSetCastDown false.
 */
using UnityEngine;

public class ControlWebShot : MonoBehaviour {
	GameObject player;
	public bool hasRanger;
	bool hasCallPlayer;
	
	// Use this for initialization
	void Awake () {
		OnFindPlayer();
	}
	
	// Update is called once per frame
	void Update () {
		if(player){
			if(Input.GetKeyDown("s")){
				transform.root.SendMessage("OnSetRangerWeaponAfterFire");
				transform.root.SendMessage("OnSetCastDown",true);
				player.transform.FindChild("Graphic").SendMessage("OnRangedBttnTouched",true);
				player.transform.FindChild("Graphic").SendMessage("OnSetHasRanger",hasRanger);
				player.transform.FindChild("Graphic").SendMessage("OnSetRowNumber",3);
				player.transform.FindChild("Graphic").SendMessage("OnSetFps",12);
			}
			if(Input.GetKeyUp("s")){
				transform.root.SendMessage("OnSetCastDown",false);
			}
		}
		// OnSetPlayer only raises this flag, so the tag search runs once, on the next Update after
		// the call.
		if(hasCallPlayer){
			hasCallPlayer=false;
			OnFindPlayer();
		}
	}
	
		
	void OnTouchBegan(){
		if(player){
			transform.root.SendMessage("OnSetRangerWeaponAfterFire");
			transform.root.SendMessage("OnSetCastDown",true);
			player.transform.FindChild("Graphic").SendMessage("OnRangedBttnTouched",true);
			player.transform.FindChild("Graphic").SendMessage("OnSetHasRanger",hasRanger);
			player.transform.FindChild("Graphic").SendMessage("OnSetRowNumber",3);
			player.transform.FindChild("Graphic").SendMessage("OnSetFps",18);
		}
		// A touch hides the button by zeroing its alpha, whether or not a player was found.
		// OnTouchEnded restores full alpha.
		transform.GetComponent<GUITexture>().color=new Color(0.5F,0.5F,0.5F,0F);
	}
	
	void OnTouchEnded(){
		transform.GetComponent<GUITexture>().color=new Color(0.5F,0.5F,0.5F,1F);
		transform.root.SendMessage("OnSetCastDown",false);
	}
	
	void OnTouchEndedAnyWhere(){
	}
	
	public void SetOnHasRanger(bool hasRangeWeapon){
		hasRanger=hasRangeWeapon;
	}
	
	void OnFindPlayer(){
		player=GameObject.FindGameObjectWithTag("player");
	}
	
	public void OnSetPlayer(){
		hasCallPlayer=true;
	}
}
