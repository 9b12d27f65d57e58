using UnityEngine;

/// <summary>
/// Sits on the game-over panel, which the scene keeps hidden until the run ends.
/// </summary>
public class GameOverController : MonoBehaviour {

	public void OnGameOverCalled(){
		gameObject.SetActive (true);
	}

	/// <summary>
	/// After a revive: hides the panel and lets the run go on with one life, at normal speed, with
	/// a new player.
	/// </summary>
	public void OnGameOverHide(){
		gameObject.SetActive (false);
		GameController gameController = GameObject.FindGameObjectWithTag ("Manager").GetComponent<GameController> ();
		gameController.OnPlayerRevive ();
		GameObject.FindGameObjectWithTag ("Timekeeper").GetComponent<TimeController> ().NormalSpeedAll ();
		gameController.unpausedMixer.TransitionTo (0.15f);
		gameController.SpawnNewPlayer ();
	}
}
