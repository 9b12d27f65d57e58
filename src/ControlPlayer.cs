/*
 * Runs the player character: it fires power projectiles from the gunner points, spawns the ranged
 * weapon, toggles the melee weapon and the skill cast effects, tracks hit points and reports them
 * to the GameManagement object, and holds the player in place while p is held. Most of the
 * coordination is done with SendMessage, both to the GameManagement object and to components on
 * its own GameObject and its Graphic child. hasController gates most actions. When it is false,
 * the melee weapon stays hidden and only the three-shot dark power can still fire.
 */
using UnityEngine;

public class ControlPlayer : MonoBehaviour {
	public GameObject meleWeapon;
	public GameObject rangerWeapon;
	public GameObject powerDark;
	public GameObject powerSword;
	public GameObject[] gunner;
	public GameObject[] skillCasts;
	public float speedDark;
	/// <summary>
	/// Starts at 500 and drops by 100 per enemy hit, so the fifth hit brings it to 0 and destroys
	/// the player.
	/// </summary>
	public float hp=500F;
	bool onPos; //on Position with true value;
	bool hasController; //has controlled with value on true;
	public GameObject audioG;


	void Start () {
		hasController=true;
		meleWeapon.SetActive(false);
		skillCasts[0].SetActive(false);
		skillCasts[1].SetActive(false);
	
		// Reports the starting hp so GameManagement holds it before any hit arrives.
		OnSetupHP();
		
		if(!audioG){
		GameObject.Find("GameManagement").SendMessage("INeedAudio",1);
		}	
	}
	
	public void OnSetActiveController(bool c){
		hasController=c;
		// Passes the same flag on to the child named Graphic.
		transform.FindChild("Graphic").SendMessage("OnSetController",c);
	}
	
	public void OnFirePowerSword(){
		if(hasController&&powerSword){
			GameObject clone;
			clone=Instantiate(powerSword,gunner[1].transform.position,powerSword.transform.rotation)as GameObject;
			// Sword shots are pushed along the middle gunner's right axis with speedDark plus 150,
			// and are removed after 2.8 seconds like the dark shots.
			clone.GetComponent<Rigidbody>().AddForce(gunner[1].transform.right*(speedDark+150f));
			Destroy(clone.gameObject,2.8F);
		}
	}
	
	/// <summary>
	/// threeShots true fires three shots, one per gunner, even without control; false fires one
	/// faster shot only while controlled. Needs three gunners.
	/// </summary>
	public void OnFirePowerDark(bool threeShots){
		if(powerDark){
			if(threeShots){
				GameObject clone,clone2,clone3;
				clone=Instantiate(powerDark,gunner[0].transform.position,powerDark.transform.rotation)as GameObject;
				clone2=Instantiate(powerDark,gunner[1].transform.position,powerDark.transform.rotation)as GameObject;
				clone3=Instantiate(powerDark,gunner[2].transform.position,powerDark.transform.rotation)as GameObject;
				clone.GetComponent<Rigidbody>().AddForce(gunner[0].transform.right*speedDark);
				clone2.GetComponent<Rigidbody>().AddForce(gunner[1].transform.right*speedDark);
				clone3.GetComponent<Rigidbody>().AddForce(gunner[2].transform.right*speedDark);
				Destroy(clone.gameObject,2.8F);
				Destroy(clone2.gameObject,2.8F);
				Destroy(clone3.gameObject,2.8F);
			}else if(hasController){
			GameObject clone;
			clone=Instantiate(powerDark,gunner[1].transform.position,powerDark.transform.rotation)as GameObject;
			// The single controlled shot gets 125 more force than each projectile of the
			// three-shot volley.
			clone.GetComponent<Rigidbody>().AddForce(gunner[1].transform.right*(speedDark+125f));
			Destroy(clone.gameObject,2.8F);
			}
		}
	}
	
	void OnSetupHP(){
		GameObject.Find("GameManagement").SendMessage("OnSetHP",hp);
	}
	
	
	
	// Update is called once per frame
	void Update () {
		if(!hasController){
			if(meleWeapon.activeSelf){
				meleWeapon.SetActive(false);
			}
		}
		// Holding p zeroes gravity through OnSetGravityCurrent and sets onPos. Releasing p
		// restores gravity to 25.
		if(Input.GetKeyDown("p")){
			gameObject.SendMessage("OnSetGravityCurrent",0F);
			onPos=true;
		}
		
		if(Input.GetKeyUp("p")){
			gameObject.SendMessage("OnSetGravityCurrent",25F);
			onPos=false;
		}
		
		if(onPos){
			// While onPos is set, any height other than 1.5 snaps the player to the fixed point
			// (-5.4, 1.5, -1), which keeps it in place for as long as p is held.
			if(transform.position.y!=1.5F){
				transform.position=new Vector3(-5.4F,1.5F,-1F);
			}
		}
	}
	
	public void OnSetGravityPlayer(bool gravityOn){
		if(gravityOn){
			gameObject.SendMessage("OnSetGravityCurrent",25F);
		}else{
			gameObject.SendMessage("OnSetGravityCurrent",0F);
		}
	}
	
	public void OnGetEnemy(){
		// Clamping at 0 keeps a start value such as 450 from ending at -50, because only an exact
		// 0 triggers destruction below.
		hp-=100F;
		if(hp<0){
			hp=0;
		}
		GameObject.Find("GameManagement").SendMessage("OnHurtPlayer");
		OnSetupHP();
		if(hp==0){
			OnDestroySelf();
		}
	}
	
	
	public void SetAudioGIfYouNeed(GameObject g){
		audioG=g;
	}
	
	void CallMeleAudio(){
		if(!audioG){
		GameObject.Find("GameManagement").SendMessage("INeedAudio",1);
		}
		audioG.SendMessage("OnSetClip",1);
		audioG.SendMessage("OnSetHasPlay");
	}
	
	void CallRangerAudio(){
		if(!audioG){
		GameObject.Find("GameManagement").SendMessage("INeedAudio",1);
		}
		audioG.SendMessage("OnSetClip",2);
		audioG.SendMessage("OnSetHasPlay");
	}
	
	
	void OnSetActiveMele(bool active){
		if(hasController){
		meleWeapon.SetActive(active);
		}else{
		meleWeapon.SetActive(false);
		}
	}
	
	int chosenSkill; //skillCasts[0] == POWER DARK , skillCasts[1] == POWER SWORD 
	/// <summary>
	/// A value of 1 shows the dark cast. Any other value hides it and shows the sword cast. The
	/// value is kept in chosenSkill for OnSetInactiveEffectCast.
	/// </summary>
	public void OnSetActiveEffectCast(int c){
		if(c==1){
			chosenSkill=c;
			skillCasts[0].SetActive(true);
		}else{
			chosenSkill=c;
			skillCasts[0].SetActive(false);
			skillCasts[1].SetActive(true);
		}
	}
	
	public void OnSetInactiveEffectCast(){
		// On release, 1 fires one dark shot and 2 fires the sword. Any other value fires nothing.
		// Every cast effect is then hidden and the choice is reset to 0.
		if(chosenSkill==1){
			OnFirePowerDark(false);
		}else if(chosenSkill==2){
			OnFirePowerSword();
		}else{
			chosenSkill=0;
		}
		foreach(GameObject v in skillCasts){
			if(v.activeSelf){
				v.SetActive(false);
			}
		}
		chosenSkill=0;
	}
	
	public void OnCallRangerWeapon(){
		if(hasController&&rangerWeapon){
		Vector3 pos;
		// Spawns the ranged weapon 1 unit right of the player and 0.62 above it, and removes it
		// after 3 seconds.
		pos=new Vector3(transform.position.x+1F,transform.position.y+0.62F,transform.position.z);
		GameObject clone;
		clone=Instantiate(rangerWeapon,pos,rangerWeapon.transform.rotation)as GameObject;
		Destroy(clone.gameObject,3F);
		}
	}
	
	void OnDestroySelf(){
		// Destroy takes effect at the end of the frame, so the message to GameManagement is still
		// sent.
		Destroy(gameObject);
		GameObject.Find("GameManagement").SendMessage("OnGetDestroyMe");
	}
}
