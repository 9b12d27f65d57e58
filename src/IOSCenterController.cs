using UnityEngine;

/// <summary>
/// Game Center counterpart built on Stan's Assets iOS Native, with the same cached leader fields.
/// </summary>
public class IOSCenterController : MonoBehaviour {
	
	public int leaderScore;
	public string leaderName;
	private GK_Leaderboard loadedLeaderboard;

	void Start () {
	}
	
	void Update () {

	}
	
	/// <summary>
	/// Each call first lets go of this instance's handlers, as its destroy does, so they are attached
	/// once, before Init so the auth result is not missed. Once Game Center is signed in, a new
	/// instance (after a scene reload) loads the leader itself.
	/// </summary>
	public void InitGameCenter(){
		OnDestroy ();
		GameCenterManager.OnAuthFinished += OnAuthFinished;

		GameCenterManager.OnScoresListLoaded += HandleOnScoresListLoaded;
		if (!GameCenterManager.IsInitialized) {
			GameCenterManager.Init ();
		} else if (GameCenterManager.IsPlayerAuthenticated) {
			OnAuthFinished (new ISN_Result (true));
		}
	}

	void OnDestroy () {
		GameCenterManager.OnAuthFinished -= OnAuthFinished;
		GameCenterManager.OnScoresListLoaded -= HandleOnScoresListLoaded;
	}

	private void OnAuthFinished(ISN_Result res) {
		if(res.IsSucceeded) {
			
			// After authentication, requests a single all-time global entry. The result arrives in
			// HandleOnScoresListLoaded.
			GameCenterManager.LoadScore (
				"com.ninjasoldier.longestrun", 
				1, 
				1, 
				GK_TimeSpan.ALL_TIME, 
				GK_CollectionType.GLOBAL
				);
		} else {
			
		}
		
	}
	
	private void HandleOnScoresListLoaded(GK_LeaderboardResult res) {

		if(res.IsSucceeded) {
			// This id must match the one passed to LoadScore.
			loadedLeaderboard = GameCenterManager.GetLeaderboard("com.ninjasoldier.longestrun");
			
			if(loadedLeaderboard != null) {
				GK_Score score = loadedLeaderboard.GetScore(1,GK_TimeSpan.ALL_TIME,GK_CollectionType.GLOBAL);
				GK_Player player = score.Player;
				leaderName = player.Alias;
				leaderScore = (int)score.LongScore;
			}
		} else {
			
		}
		
	}

	public bool CheckIfConnected(){
		return GameCenterManager.IsPlayerAuthenticated;
	}

	public bool CheckIfInitialized(){
		return GameCenterManager.IsInitialized;
	}

	public bool CheckIfLeaderboardIsNotNull(){
		if (loadedLeaderboard != null) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Showing the board needs only initialization, while submitting scores and achievements needs
	/// an authenticated player.
	/// </summary>
	public void ShowLeaderboard(string ID) {
		if (GameCenterManager.IsInitialized) {
			GameCenterManager.ShowLeaderboard(ID);
		}
	}
	
	public void UnlockAchievement(string ID) {
		if (GameCenterManager.IsPlayerAuthenticated) {
			// 100 marks the achievement as fully complete.
			GameCenterManager.SubmitAchievement (100, ID, true);
		}
	}
	
	/// <summary>
	/// The parameter order is score then ID, the reverse of the Google Play version.
	/// </summary>
	public void SubmitScoreToLeaderboard(int score , string ID){
		if (GameCenterManager.IsPlayerAuthenticated) {
			GameCenterManager.ReportScore (score, ID);
		}
	}
}
