/*
 * Wraps the Google Play plugin. Start subscribes to its connection and leaderboard events, and
 * OnDestroy detaches them. A successful connection result starts a top-score load. The
 * scores-loaded event then fills leaderName and leaderScore with the global all-time leader.
 * Service calls are made only while the plugin reports a connected state.
 */
using UnityEngine;

public class GooglePlayController : MonoBehaviour {
	
	/// <summary>
	/// Filled by OnScoreUpdated from rank 1 and read through GameServiceController.LoadLeaderScore.
	/// </summary>
	public int leaderScore;
	public string leaderName;
	public bool playerIsConnected;
	
	/// <summary>
	/// Set only after a successful score or leaderboard load; CheckIfLeaderboardIsNotNull reports
	/// whether that has happened.
	/// </summary>
	private GPLeaderBoard loadedleaderboard;
	
	void Start () {
		GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
		
		GooglePlayManager.ActionAchievementUpdated += OnAchievementUpdated;
		GooglePlayManager.ActionScoreSubmited += OnScoreSubmited;
		GooglePlayManager.ActionScoresListLoaded += OnScoreUpdated;
		
		// Events raised before these subscriptions are not seen, so an existing connection is
		// applied here by hand.
		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			OnPlayerConnected();
		}
	}
	
	void OnDestroy() {
		
		// The static events are detached only while the plugin singleton that owns them still
		// exists.
		if(!SA_Singleton<GooglePlayConnection>.IsDestroyed) {
			GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
			GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
			GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
		} 
		
		if(!SA_Singleton<GooglePlayManager>.IsDestroyed) { 
			GooglePlayManager.ActionAchievementUpdated -= OnAchievementUpdated;
			GooglePlayManager.ActionScoreSubmited -= OnScoreSubmited;
			GooglePlayManager.ActionScoresListLoaded -= OnScoreUpdated;
		}
	}
	void Update () {
		
	}
	void OnPlayerConnected() {
		
		Debug.Log ("Player is connected");
		playerIsConnected = true;
		
	}
	
	void OnPlayerDisconnected() {
		Debug.Log ("Player is disconnected");
		playerIsConnected = false;
	}
	
	void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
		if (result.IsSuccess) {
			Debug.Log("Connected!");
			// This is where this class starts a top-score load on its own; the result arrives
			// through OnScoreUpdated.
			LoadTopScore ();
			
		} else {
			Debug.Log("Cnnection failed with code: " + result.code.ToString());
		}
		
	}

	void OnAchievementUpdated(GP_AchievementResult result) {

	}
	
	void OnScoreSubmited(GP_LeaderboardResult result) {
		
		if(result.IsSucceeded) {
			
		} else {
			
		}
	}
	
	void OnScoreUpdated(GooglePlayResult res) {

		if(res.IsSucceeded) {
			// Must name the same leaderboard as LoadTopScore, or the lookup finds nothing and the
			// cached leader is left unchanged.
			loadedleaderboard = GooglePlayManager.Instance.GetLeaderBoard("YOUR_LEADERBOARD_ID");
			
			if(loadedleaderboard != null) {
				// Rank 1 in the all-time global collection is the leader. The long score is cast
				// to int unchecked, so values above int.MaxValue wrap.
				GPScore score = loadedleaderboard.GetScore(1,GPBoardTimeSpan.ALL_TIME,GPCollectionType.GLOBAL);
				leaderName = score.Player.name;
				leaderScore = (int)score.LongScore;
			}
		} else {
			
		}

	}
	
	void OnLeaderBoardsLoaded(GooglePlayResult result) {
		
		// Detaches itself first, so each LoadLeaderboard request gets one callback, and
		// LoadLeaderboard attaches it again before every request.
		GooglePlayManager.ActionLeaderboardsLoaded -= OnLeaderBoardsLoaded;
		
		if(result.IsSucceeded) {
			loadedleaderboard = GooglePlayManager.Instance.GetLeaderBoard("YOUR_LEADERBOARD_ID");
			
			if(loadedleaderboard != null) {
				GPScore score = loadedleaderboard.GetScore(1,GPBoardTimeSpan.ALL_TIME,GPCollectionType.GLOBAL);
			}
		} else {
			
		}
		
	}

	public void ConnectToGooglePlay(){
		GooglePlayConnection.Instance.Connect();
	}
	
	public bool CheckIfConnected(){

		// Reads the plugin's state on each call rather than the playerIsConnected flag kept by the
		// event handlers.
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			return true;
		} 
		
		return false;
		
	}

	public bool CheckIfLeaderboardIsLoaded(){
		return GooglePlayManager.IsLeaderboardsDataLoaded;
	}

	public bool CheckIfLeaderboardIsNotNull(){
		
		if (loadedleaderboard != null) {
			return true;
		}
		
		return false;
	}

	public void LoadLeaderboard(){
		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {

			// Subscribed only for this request and only while connected; the handler removes
			// itself when the result arrives.
			GooglePlayManager.ActionLeaderboardsLoaded += OnLeaderBoardsLoaded;
			GooglePlayManager.Instance.LoadLeaderBoards();

		}
	}

	public void LoadTopScore(){
		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			// When not connected nothing is requested, and the cached leader keeps its previous
			// values.
			GooglePlayManager.Instance.LoadTopScores("YOUR_LEADERBOARD_ID" , GPBoardTimeSpan.ALL_TIME , GPCollectionType.GLOBAL , 1);
		}
	}

	public void ShowLeaderboard(){
		if (CheckIfConnected ()) {
			GooglePlayManager.Instance.ShowLeaderBoard ("longest_run");
		}
	}
	
	/// <summary>
	/// Submissions made while disconnected are dropped, not queued; the same holds for achievements
	/// below.
	/// </summary>
	public void SubmitScoreToLeaderboard(string leaderboardId , long score){
		if (CheckIfConnected ()) {
			GooglePlayManager.Instance.SubmitScoreById(leaderboardId , score);
		}
	}
	
	public void UnlockAchievement(string achievementID) {
		if (CheckIfConnected ()) {
			GooglePlayManager.Instance.UnlockAchievementById (achievementID);
		}
	}
	
	public void LoadLeaderScores(){
		if (CheckIfConnected ()) {

		}
	}
}
