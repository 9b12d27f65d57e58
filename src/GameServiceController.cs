/*
 * Persistent singleton front for the Google Play controller. The first instance survives scene
 * loads, and later copies destroy their own game objects. It connects half a second after Start.
 * Its queries and submissions forward to googleController.
 */
using UnityEngine;

public class GameServiceController : MonoBehaviour {

	public GooglePlayController  googleController;
	public IOSCenterController iosController;
	
	private static GameServiceController instance = null;
	
	void Awake () {
		
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}else if (instance != this) {
			
			Destroy (this.gameObject);
		}
	}
	
	void Start () {
		// The call is found by name through Invoke, so renaming ConnectToGameServices stops the
		// connection without an error.
		Invoke ("ConnectToGameServices", 0.5f);
	}
	
	public bool CheckGameServiceConnected(){
		return googleController.CheckIfConnected();
	}

	public bool CheckLeaderboardIsLoaded(){
		return googleController.CheckIfLeaderboardIsLoaded();
	}

	public bool CheckForGettingLeader(){
		return googleController.CheckIfLeaderboardIsNotNull();
	}

	public int LoadLeaderScore(){
		// Returns the rank-1 score cached by GooglePlayController after a successful top-score
		// load.
		return googleController.leaderScore;
	}

	public string LoadLeaderName(){
		return googleController.leaderName;
	}

	public void ShowLeaderboard(){
		googleController.ShowLeaderboard();
	}
	
	public void SubmitScoreToLeaderboard(string leaderboardId , int score){
		googleController.SubmitScoreToLeaderboard(leaderboardId , score);
	}
	
	/// <summary>
	/// Submits under a fixed leaderboard id; the int score widens to the long parameter.
	/// </summary>
	public void SubmitScoreToLeaderboard(int score){
		googleController.SubmitScoreToLeaderboard("YOUR_LEADERBOARD_ID" , score);
	}
	
	public void UnlockAchievement(string ID){
		googleController.UnlockAchievement (ID);
	}
	
	private void ConnectToGameServices(){
		googleController.ConnectToGooglePlay ();
	}
}
