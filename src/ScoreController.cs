using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Sits on the Manager object beside GameController. The score is the distance run on the run's
/// clock; the diamonds picked up are counted apart. On death the best score and the diamonds are
/// saved through ObscuredPrefs.
/// </summary>
public class ScoreController : BaseBehaviour {
	public Text scoreText;
	public Text highscoreText;
	public Text diamondsText;
	public float distancePerSecond = 10f;

	private float distance;
	private int diamonds;
	private ObscuredInt highscore;
	private bool isDead;

	void Awake () {
		highscore = ObscuredPrefs.GetInt ("high", 0);
	}

	void Update () {
		if (!isDead) {
			distance += distancePerSecond * time.deltaTime;
			ShowScores ();
		}
	}

	public void OnGetRedDiamond(int points){
		AddDiamonds (points);
	}

	public void OnGetBlueDiamond(int points){
		AddDiamonds (points);
	}

	/// <summary>
	/// Stops the count, saves a beaten best under "high" and adds the run's diamonds to the saved
	/// total, so a revived run does not count them twice.
	/// </summary>
	public void PlayerIsDead(){
		isDead = true;
		if ((int)distance > highscore) {
			highscore = (int)distance;
			ObscuredPrefs.SetInt ("high", highscore);
		}
		ObscuredPrefs.SetInt ("diamonds", ObscuredPrefs.GetInt ("diamonds", 0) + diamonds);
		diamonds = 0;
		ObscuredPrefs.Save ();
		ShowScores ();
	}

	public void PlayerIsRevived(){
		isDead = false;
	}

	private void AddDiamonds(int points){
		diamonds += points;
		ShowScores ();
	}

	private void ShowScores(){
		scoreText.text = ((int)distance).ToString ();
		highscoreText.text = highscore.ToString ();
		diamondsText.text = diamonds.ToString ();
	}
}
