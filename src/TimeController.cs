using UnityEngine;
using Chronos;

/// <summary>
/// Sits on the object tagged Timekeeper, beside the Chronos Timekeeper and its global clocks: "Root"
/// for everything, and under it "Player" for the player and "World" for all the rest.
/// </summary>
public class TimeController : MonoBehaviour {
	public float slowTimeScale = 0.2f;

	public void SlowdownAll(){
		SetClock ("Root", slowTimeScale);
	}

	public void NormalSpeedAll(){
		SetClock ("Root", 1f);
	}

	public void StopAll(){
		SetClock ("Root", 0f);
	}

	public void SetAllSpeed(float speed){
		SetClock ("Root", speed);
	}

	public void SlowdownAllButPlayer(){
		SetClock ("World", slowTimeScale);
	}

	public void NormalAllButPlayer(){
		SetClock ("World", 1f);
	}

	public void SlowdownPlayer(){
		SetClock ("Player", slowTimeScale);
	}

	public void NormalSpeedPlayer(){
		SetClock ("Player", 1f);
	}

	/// <summary>
	/// Holds the player's body still, whatever forces come, until NormalSpeedPhysic.
	/// </summary>
	public void StopPlayerPhysics(){
		RigidbodyTimeline2D body = GetPlayerBody ();
		body.velocity = Vector2.zero;
		body.isKinematic = true;
	}

	public void NormalSpeedPhysic(){
		GetPlayerBody ().isKinematic = false;
	}

	private RigidbodyTimeline2D GetPlayerBody(){
		return GameObject.FindGameObjectWithTag ("Arachno").GetComponent<Timeline> ().rigidbody2D;
	}

	private void SetClock(string key, float timeScale){
		Timekeeper.instance.Clock (key).localTimeScale = timeScale;
	}
}
