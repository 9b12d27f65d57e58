using UnityEngine;

/// <summary>
/// Trigger on an enemy part that turns contacts into messages to the root object. Attack tags and
/// the player make it die, and the player also gets OnGetEnemy. Rock contact switches wall mode on
/// when allowWall is set, and leaving a rock switches it off. A foot check removes the enemy
/// outright once exactly one side has been stomped.
/// </summary>
public class ControlPhysicEnemy : MonoBehaviour {

	public bool allowWall;

	private bool hasStomp;

	private int rightStomp;
	private int leftStomp;

	void Start () {
		rightStomp = 1;
		leftStomp = 1;
	}

	void OnTriggerExit(Collider other) {

		if (other.tag == "rock") {
			transform.root.SendMessage("OnDeActWall");
		}
	}

	public void OnStomp(string side) {
		if (side == "right") {
			rightStomp = -1;
		} else if (side == "left") {
			leftStomp = -1;
		}
	}

	void OnTriggerEnter(Collider other) {

		if (other.tag == "checkfoot") {
			// Both flags start at 1 and OnStomp sets one to -1. The product is negative only when
			// exactly one side was stomped; stomping both gives 1 again.
			if (leftStomp * rightStomp < 0) {
				transform.root.SendMessage("OnDestroyNow");
			}
		}

		if (other.tag == "mele" || other.tag == "rotate" || other.tag == "PowerBlade" || other.tag == "SuperPower" || other.tag == "DarkPower" || other.tag == "SummonSpider") {
			transform.root.SendMessage ("OnCreepDie");
		} else if (other.tag == "ranger") {
			other.SendMessage ("OnDestroySelf");
			transform.root.SendMessage("OnCreepDie");
		} else if (other.tag == "player") {
			transform.root.SendMessage ("OnCreepDie");
			transform.root.SendMessage("OnMoveZ");
			other.SendMessage ("OnGetEnemy");
		} else if (other.tag == "flash") {
			transform.root.SendMessage("OnMoveZ");
		} else if (other.tag == "rock") {
			if (allowWall) {
				transform.root.SendMessage("OnActWall");
			}
		}

	}
}
