using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Control enemy.
/// </summary>

public class ControlEnemy : MonoBehaviour {
	

	/// <summary>
	/// Only "air" enemies handle hits here. Other types receive hits as messages that
	/// ControlPhysicEnemy sends to the root.
	/// </summary>
	public string typeEnemy;
	public GameObject graphicE;
	public GameObject point;
	public Animator anim;
	public float speedMove;
	public int score;
	private bool isPaused;
	private bool speedHasChanged;
	private bool onWall;
	private bool isDying;
	/// <summary>
	/// Direction sign, either 1 or -1, flipped by OnCallChangeIc.
	/// </summary>
	private int direction;
	private float wallX;

	void Start () {
		direction = 1;
		speedHasChanged = false;
	}
	
	void OnDestroyNow() {
		Destroy(gameObject);
	}
	
	void OnTriggerEnter(Collider other) {
		if (typeEnemy == "air") {
			if (other.tag == "player") {
				other.SendMessage ("OnGetEnemy");
			} else if (other.tag == "mele") {
				OnCreepDie ();
			} else if (other.tag == "ranger" || other.tag == "SuperPower" || other.tag == "DarkPower" || other.tag == "PowerBlade" || other.tag == "SummonSpider") {
				OnCreepDie ();
				other.SendMessage ("OnDestroySelf");
			} else if (other.tag == "rotate"){
				OnCreepDie();
			}
		}
	}
	void OnActWall() {
		onWall = true;
	}
	void OnDeActWall() {
		onWall = false;
	}
	
	void OnCallChangeIc() {
		if (direction < 0) {
			direction = 1;
		} else {
			direction = -1;
		}
	}

	void FixedUpdate () {
		if (!isPaused) {
			// Enemies that pass x = -8 are removed without score.
			if (transform.position.x > -8) {
				if (!onWall) {
					transform.Translate (direction * speedMove, 0, 0);

				} else {
					// Resyncing to the real x first means the net effect is a fixed 0.2 step left
					// per physics step, ignoring direction and speedMove.
					if (wallX != transform.position.x) {
						wallX = transform.position.x;
					}
					wallX -= 0.2f;
					transform.position = new Vector3 (wallX, transform.position.y, transform.position.z);
				}
			} else {
				Destroy (gameObject);
			}
		}
	

	}

	public void OnSetPause(bool pause) {
		isPaused = pause;
	}
	
	/// <summary>
	/// Adds combo and score. Random.Range(0, 10) gives 0 to 9, so roll &gt; 2 spawns a point pickup 7
	/// times in 10.
	/// </summary>
	public void OnDestroySelf() {
		
		GameObject.Find ("GameManagement").SendMessage ("OnSetCombo");
		GameObject.Find ("GameManagement").SendMessage ("OnAddScores", score);
		
		int roll = Random.Range (0, 10);
		
		if (roll > 2) {
			GameObject spawnItem = (GameObject)Instantiate (point, new Vector3 (transform.position.x, transform.position.y, 0), point.transform.rotation);
			spawnItem.SendMessage ("OnAutoSendPlayer");
		}
		
		Destroy (gameObject);
		
	}
	
	/// <summary>
	/// Moves in front at z -1.5 and plays the death animation. Scoring and removal follow 0.5 s
	/// later by name-based Invoke, once however many hits arrive.
	/// </summary>
	public void OnCreepDie() {
		
		if (isDying) return;
		isDying = true;
		OnMoveZ ();
		GameObject.Find ("GameManagement").SendMessage ("INeedAudioCreepDie" , typeEnemy);
		anim.SetTrigger ("die");
		Invoke ("OnDestroySelf", 0.5f);
		
	}
	
	public void OnMoveZ() {
		
		transform.position = new Vector3(
			transform.position.x,
			transform.position.y,
			-1.5f
			);
	}
	
	/// <summary>
	/// Applies only once. A negative speed moves the enemy left while direction is 1.
	/// </summary>
	public void OnSpeedUp() {
		if (!speedHasChanged) {
			speedMove = -0.21f;
			speedHasChanged = true;
		}
	}
}
