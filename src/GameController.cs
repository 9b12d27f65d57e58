/*
 * Runs one play session. Awake reads the saved lives, ammo, summon and blast counts and the suit,
 * then finds scene controllers by tag. Start spawns the chosen suit and fills the UI counters.
 * While the game is not over, Update syncs the buttons with the counters and spawns enemies and
 * items on timers. Input and specials pass through shared flags (isSpinning, isSpecialCalled,
 * gameOver) that gate ArachnoController calls. SpawnNewPlayer spends lives, and once none remain
 * it resets the saved counters and shows the game-over panel after one second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Audio;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameController : BaseBehaviour {
	public GameObject player;
	/// <summary>
	/// Indexed by suitSelected together with spinSkillSuits and summonSprites, so all three arrays
	/// must keep the same suit order and hold at least suitSelected + 1 entries.
	/// </summary>
	public GameObject[] availableSuits;
	public PoolScript[] roadPool;
	public EnergyBar hpBar;
	public PoolScript[] enemiesPool;
	/// <summary>
	/// Index 0 is spawned by the summon coroutine and index 1 by the blast coroutine.
	/// </summary>
	public GameObject[] playerSpecials;
	/// <summary>
	/// SpawnItems reads indices 0 to 3, so at least four prefabs are needed.
	/// </summary>
	public GameObject[] items;
	public GameObject[] groupOfDiamonds;
	public GameObject spinningSkill;
	public GameObject[] spinSkillSuits;
	public GameObject hurtPanel;
	public AudioMixerSnapshot pausedMixer;
	public AudioMixerSnapshot unpausedMixer;
	public SpawnPoints spawnPoints;

	//status
	public bool isPlayerGrounded;
	/// <summary>
	/// True while the player is hidden inside the spinning skill; it blocks all button input, both
	/// specials and further spin pickups.
	/// </summary>
	public bool isSpinning;
	/// <summary>
	/// Read from the GameMode PlayerPrefs key; only mode 1 can show the venom button.
	/// </summary>
	private int gamemode;
	private int suitSelected;
	private float healthPoints;

	private bool isBossAlive;
	
	private GameObject currentPlayer;
	private GameObject tempSkill;
	private GameObject timekeeper;
	private GameObject adsManager;
	private AdsController adsController;

	//controllers
	private ArachnoController playerController;
	private TimeController timeController;
	private ScoreController scoreController;
	private ParticleManager particleManager;
	public GameObject summonPanel;
	private SummonPanelController summonPnlControl;
	private Image summonImage;
	private HurtPanelController hurtController;
	private AudioController audioController;

	//timers
	private bool isSpecialCalled;
	/// <summary>
	/// Starts at 0, so the first enemy spawns once time.time reaches spawnEnemiesDelay.
	/// </summary>
	private float lastEnemiesSpawnTime;
	private float lastItemsSpawnTime;
	public float spawnEnemiesDelay = 1.2f;
	public float spawnItemsDelay = 10f;
	private float spinDuration;
	private bool gameOver;
	private GameOverController gameoverController;
	public Sprite[] summonSprites;

	//UI
	public Text life;
	public Text ammo;
	public Text summon;
	public Text blast; 
	public ObscuredInt highscore;
	public ObscuredInt lifeValue;
	public ObscuredInt ammoValue;
	public ObscuredInt summonValue;
	public ObscuredInt blastValue;
	public GameObject venomBtn;
	public GameObject summonUI;
	public GameObject blastUI;
	public GameObject bossHealthPanel;
	public GameObject gameoverPanel;
	public GameObject pausePanel;
	private bool paused;
	/// <summary>
	/// Set by the spinning skill through OnSpinningHasStarted; Update ends the spin once this turns
	/// false.
	/// </summary>
	private bool spinningSkillStarted;

	/// <summary>
	/// GetInitialValue runs first so suitSelected is loaded before Start uses it; Awake on this
	/// object always precedes its Start in Unity.
	/// </summary>
	void Awake () {
		GetInitialValue ();

		timekeeper = GameObject.FindGameObjectWithTag ("Timekeeper");
		timeController = timekeeper.GetComponent<TimeController>();
		particleManager = GameObject.FindGameObjectWithTag ("Particles").GetComponent<ParticleManager> ();
		summonPnlControl = summonPanel.GetComponent<SummonPanelController> ();
		summonImage = summonPnlControl.transform.FindChild ("Image").GetComponent<Image>();
		audioController = GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioController>();
		scoreController = GetComponent<ScoreController>();
		currentPlayer = GameObject.FindGameObjectWithTag ("Arachno");
		hurtController = hurtPanel.GetComponent<HurtPanelController>();
		gameoverController = gameoverPanel.GetComponent<GameOverController>();
		adsManager = GameObject.FindGameObjectWithTag ("AdsManager");
		adsController = adsManager.GetComponent<AdsController>();
	}

	void Start () {
		// The suit prefab, its spin prefab and the summon portrait are all chosen by the same
		// index.
		player = availableSuits [suitSelected];
		spinningSkill = spinSkillSuits [suitSelected];
		summonImage.sprite = summonSprites [suitSelected];
		currentPlayer = Instantiate(player, spawnPoints.playerSpawnPoint.position, player.transform.rotation) as GameObject;
		playerController = currentPlayer.GetComponent<ArachnoController> ();
		
		SetInitialValue();
		
		gamemode  = PlayerPrefs.GetInt("GameMode", 0);

		if (gamemode == 0){
			venomBtn.SetActive(false);
		}
		else{
			CheckVenomButton();
		}

		pausePanel.SetActive (paused);
	}
	
	void Update () {
		if (!gameOver) {
			CheckVenomButton ();
			CheckSpecials ();
			// Each interval counts from the frame that spawned, so with the 1.2 s default spawns
			// come about every 1.2 s, and any frame lag adds on rather than catching up.
			if (time.time - lastEnemiesSpawnTime >= spawnEnemiesDelay) {
				lastEnemiesSpawnTime = time.time;
				SpawnEnemies ();
			}

			if (time.time - lastItemsSpawnTime >= spawnItemsDelay) {
				lastItemsSpawnTime = time.time;
				SpawnItems ();
			}

			if (isSpinning) {
				// The hidden player is pinned to (-5.4, 1.5), the same spot OnPlayerIsActive(true)
				// restores on exit.
				if (currentPlayer.transform.position.y != 1.5f) {
					currentPlayer.transform.position = new Vector3 (-5.4f, 1.5f, currentPlayer.transform.position.z);
				}
				// The spin ends only after the skill has cleared spinningSkillStarted;
				// OnPlayerIsActive(true) then shows the player and restores gravity.
				if (!spinningSkillStarted) {
					isSpinning = false;
					OnPlayerIsActive(true);
				}
			}
		}
	}

	private void GetInitialValue(){
		highscore = ObscuredPrefs.GetInt ("high", 0);
		lifeValue = ObscuredPrefs.GetInt("life", 1);
		// The default of 10 applies only when no key exists; a 0 saved by ResetAllValues stays 0.
		if (ObscuredPrefs.HasKey ("ammo")) {
			ammoValue = ObscuredPrefs.GetInt("ammo");
		} else {
			ammoValue = 10;
		}
		summonValue = ObscuredPrefs.GetInt("summon", 1);
		blastValue = ObscuredPrefs.GetInt("blast", 1);
		suitSelected = PlayerPrefs.GetInt ("suit", 0);
	}

	private void SetInitialValue(){
		life.text = lifeValue.ToString ();
		ammo.text = ammoValue.ToString ();
		summon.text = summonValue.ToString ();
		blast.text = blastValue.ToString ();
		isBossAlive = false;
	}

	/// <summary>
	/// Shown only in game mode 1 with ammo above 0; every other mode hides it.
	/// </summary>
	private void CheckVenomButton(){
		if(gamemode == 1){
			if (ammoValue > 0){
				venomBtn.SetActive(true);
			}
			else{
				venomBtn.SetActive (false);
			}
		}
		else{
			venomBtn.SetActive(false);
		}
	}

	public void CheckSpecials(){
		if(summonValue > 0){
			summonUI.SetActive(true);
		}
		else{
			summonUI.SetActive(false);
		}

		if (blastValue > 0){
			blastUI.SetActive(true);
		}
		else{
			blastUI.SetActive(false);
		}
	}

	public void OnSummonSkill(){
		// The charge is spent before the coroutine starts, and isSpecialCalled rejects a second
		// summon or blast until this one finishes.
		if (!isSpinning && summonValue > 0 && !isSpecialCalled) {
			isSpecialCalled = true;
			summonValue = summonValue - 1;
			SetSummonValue(summonValue);
			StartCoroutine (CallSummon ());
		}
	}

	public void OnBlastSkill(){
		// Blast additionally requires the player to be grounded.
		if(!isSpinning && blastValue > 0 && !isSpecialCalled && isPlayerGrounded){
			isSpecialCalled = true;
			blastValue = blastValue - 1;
			SetBlastValue(blastValue);
			StartCoroutine (CallBlast());
		}
	}

	/// <summary>
	/// Sequence: slow everything, wait 0.8 s, slide in the panel, wait 2.5 s, then spawn
	/// playerSpecials[0], restore speed and launch four black fireballs; isSpecialCalled clears
	/// only after these 3.3 s of waits.
	/// </summary>
	IEnumerator CallSummon(){
		timeController.SlowdownAll ();
		yield return new WaitForSeconds (0.8f);
		summonPnlControl.AnimateSlideIn ();
		yield return new WaitForSeconds (2.5f);
		tempSkill = Instantiate(playerSpecials[0], spawnPoints.summonSpawnPoint.transform.position, playerSpecials[0].transform.rotation) as GameObject;
		timeController.NormalSpeedAll ();
		audioController.OnPlayerSummonAudio ();
		for(int i = 0; i < 4; i++){
			particleManager.PlayBlackFireball(spawnPoints.fireballSpawnPoint.position, spawnPoints.fireballTargetPoint.gameObject);
		}
		isSpecialCalled = false;
	}

	IEnumerator CallBlast(){
		// Looked up again by tag because SpawnNewPlayer may have replaced the player instance
		// since Start.
		currentPlayer = GameObject.FindGameObjectWithTag ("Arachno");
		// The world is slowed and the player's physics stopped, so the player holds still while
		// only its own speed is brought back for the power-up animation.
		timeController.SlowdownAllButPlayer ();
		timeController.StopPlayerPhysics ();
		timeController.SlowdownPlayer ();
		yield return new WaitForSeconds (0.8f);
		timeController.NormalSpeedPlayer ();
		Animator playerAnim = currentPlayer.GetComponentInChildren<Animator> ();
		playerAnim.SetTrigger ("PowerUp");
		//animate up
		particleManager.PlaySpikyAura (currentPlayer.transform.position);
		yield return new WaitForSeconds (2f);
		playerAnim.SetTrigger ("Blast");
		//animate blast
		yield return new WaitForSeconds (0.8f);
		// The blast appears 1 unit ahead of and 0.8 units above the player; a player at (-5.4,
		// 1.5) gives (-4.4, 2.3).
		Vector3 pos = new Vector3((currentPlayer.transform.position.x + 1f),(currentPlayer.transform.position.y + 0.8f), currentPlayer.transform.position.z);
		tempSkill = (GameObject) Instantiate (playerSpecials [1], pos, playerSpecials [1].transform.rotation);
		audioController.OnPlayerBlastAudio();
		// Normal speed and physics return only after the blast object exists, then the animator is
		// told the blast is done.
		timeController.NormalAllButPlayer ();
		timeController.NormalSpeedPhysic ();
		playerAnim.SetTrigger ("BlastDone");
		isSpecialCalled = false;
	}

	private void SetCurrentPlayer(){
		currentPlayer = GameObject.FindGameObjectWithTag ("Arachno");
		playerController = currentPlayer.GetComponent<ArachnoController> ();
	}

	/// <summary>
	/// With lives left, one is spent and a fresh player is instantiated. At lifeValue 0 the game
	/// ends, so a count of 1 allows exactly one more respawn.
	/// </summary>
	public void SpawnNewPlayer(){
		if (lifeValue > 0) {
			lifeValue = lifeValue - 1;
			SetPlayerLives(lifeValue);
			currentPlayer = Instantiate(player, spawnPoints.playerSpawnPoint.position, player.transform.rotation) as GameObject;
			playerController = currentPlayer.GetComponent<ArachnoController> ();
		} else {
			audioController.OnBGPlayerDiesAudio();
			timeController.SlowdownAll();
			// The saved counters drop to 1 life and 0 ammo, summon and blast; the high score key
			// is left alone.
			ResetAllValues();
			gameOver = true;
			scoreController.PlayerIsDead();
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraControllerGame>().OnGameIsEnded(true);
			StartCoroutine(OnGameOver());
			pausedMixer.TransitionTo(1f);
		}
	}

	public void OnPlayerRevive(){
		// Sets the life count to exactly 1, whatever remained, and clearing gameOver lets Update
		// resume spawning.
		lifeValue = 1;
		SetPlayerLives(lifeValue);
		gameOver = false;
		scoreController.PlayerIsRevived();
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraControllerGame>().OnGameIsEnded(false);
	}

	public void SpawnNewRoad(){
		// Integer Random.Range excludes its upper bound, so every road pool can be picked. The
		// position varies from -0.25 to +1 on x and ±0.75 on y around the spawn point.
		int type = Random.Range (0, roadPool.Length);
		float spawnY = Random.Range (spawnPoints.roadSpawnPoint.position.y - 0.75f, spawnPoints.roadSpawnPoint.position.y + 0.75f);
		float spawnX = Random.Range (spawnPoints.roadSpawnPoint.position.x - 0.25f, spawnPoints.roadSpawnPoint.position.x + 1f);
		Vector3 colliderPos = new Vector3 (spawnX, spawnY, 0.0f);
		GameObject newRoad = roadPool [type].GetPooledObject ();
		newRoad.transform.position = colliderPos;
		newRoad.transform.rotation = Quaternion.identity;
		newRoad.SetActive (true);
	}

	public void SpawnEnemies(){
		int type;

		// Random.Range(0, 11) gives 0 to 10, so only 10 selects type 2, a 1-in-11 chance.
		// Otherwise the type runs from 0 to enemiesPool.Length - 2 (with three pools, 0 or 1), and
		// only these types play an enemy sound.
		if (Random.Range (0, 11) > 9) {
			type = 2;
		}else{
			type = Random.Range (0, enemiesPool.Length - 1);
			audioController.CallEnemiesAudio(type);
		}

		float spawnX = spawnPoints.enemiesSpawnPoint.position.x;
		float spawnY = spawnPoints.enemiesSpawnPoint.position.y;

		// Type 0 keeps the spawn point's height, while every other type gets a random y from -1 to
		// 2.
		if (type > 0) {
			spawnY = Random.Range (-1f, 2f);
		}
		Vector3 colliderPos = new Vector3 (spawnX, spawnY, 0.0f);
		GameObject newEnemies = enemiesPool[type].GetPooledObject ();
		newEnemies.transform.position = colliderPos;
		newEnemies.transform.rotation = Quaternion.identity;
		newEnemies.SetActive (true);
	}

	public void SpawnItems(){
		float x = spawnPoints.itemSpawnPoint.position.x;
		float y = spawnPoints.itemSpawnPoint.position.y;
		// Both pickups share one random height, from 1 below to 1.5 above the spawn point, and the
		// second sits 5 units further along x.
		float y2 = Random.Range(y - 1f, y + 1.5f);
		float x2 = x + 5f;
		Vector3 useItemPos = new Vector3 (x, y2, spawnPoints.itemSpawnPoint.position.z);
		Vector3 useItem2Pos = new Vector3 (x2, y2, spawnPoints.itemSpawnPoint.position.z);
		//spawn a random item
		if (Random.Range (0, 10) > 7) {
			Instantiate (items [3], useItemPos, items [3].transform.rotation);
		} else {
			if (Random.Range (0, 10) >= 4) {
				Instantiate (items [0], useItemPos, items [0].transform.rotation);
			} else {
				Instantiate (items [1], useItemPos, items [1].transform.rotation);
			}
			
			//spawn diamond
			if (Random.Range (0,10) > 7) {
				Instantiate (items [2], useItem2Pos, items [2].transform.rotation);
			} else {
				int type = Random.Range (0, groupOfDiamonds.Length);
				GameObject tempGroup = Instantiate (groupOfDiamonds[type], useItem2Pos, groupOfDiamonds[type].transform.rotation) as GameObject;
				Destroy (tempGroup, 4f);
			}
		}
	}

	private void ResetAllValues(){
		ObscuredPrefs.SetInt ("life", 1);
		ObscuredPrefs.SetInt ("ammo", 0);
		ObscuredPrefs.SetInt ("summon", 0);
		ObscuredPrefs.SetInt ("blast", 0);
		ObscuredPrefs.Save ();
	}

	public void SpeedUpTheGame(){
		// Applies 1.5 times normal speed to every timeline through TimeController.
		timeController.SetAllSpeed (1.5f);
	}

	public void OnPlayerSpinsCalled(){
		// Called while isSpinning is still false, so the release guard lets a held hit end before
		// the player is hidden.
		OnPlayerReleaseHitButton ();
		// Records only the first spin's start time; later spins keep the earlier value.
		if (spinDuration == 0) {
			spinDuration = time.time;
		}
		OnPlayerIsActive (false);
		Instantiate (spinningSkill, currentPlayer.transform.position, spinningSkill.transform.rotation);
	}

	/// <summary>
	/// false hides the player sprite with zero alpha and removes gravity for the spin. true makes
	/// the sprite visible again, returns the player to (-5.4, 1.5), restores gravity and fires a
	/// multi-direction shot.
	/// </summary>
	private void OnPlayerIsActive(bool hasPlay){
		currentPlayer = GameObject.FindGameObjectWithTag ("Arachno");
		ArachnoController playerCtrl = currentPlayer.GetComponent<ArachnoController>();
		if (currentPlayer) {
			if (!hasPlay) {
				isSpinning = true;
				// Marking the skill as started here stops Update from ending the spin in the same
				// frame, before the spinning skill has run.
				OnSpinningHasStarted (true);
				currentPlayer.transform.FindChild("GraphicSprite").GetComponent<SpriteRenderer>().color = new Color (1, 1, 1, 0);
				playerCtrl.SetGravity (0f);
			}else{
				isSpinning = false;
				currentPlayer.transform.FindChild ("GraphicSprite").GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
				currentPlayer.transform.position = new Vector3(-5.4f, 1.5f, currentPlayer.transform.position.z);
				playerCtrl.SetGravity (1f);
				playerCtrl.OnShootMultipleDirections();
			}
		}
	}

	IEnumerator OnGameOver(){
		// Waits 1 s after the death sequence begins before opening the game-over panel.
		yield return new WaitForSeconds (1f);
		gameoverController.OnGameOverCalled();
	}

	public void OnSpinningHasStarted(bool hasStarted){
		spinningSkillStarted = hasStarted;
	}

	/// <summary>
	/// All five button handlers use the same three-flag guard, so input is ignored during a spin, a
	/// special or game over.
	/// </summary>
	public void OnPlayerHit(){
		if (!isSpinning && !gameOver && !isSpecialCalled) {
			playerController.PlayerHitButton ();
		}
	}

	public void OnPlayerShoot(){
		if (!isSpinning && !gameOver && !isSpecialCalled) {
			playerController.PlayerShootButton ();
		}
	}

	public void OnPlayerJump(){
		if (!isSpinning && !gameOver && !isSpecialCalled) {
			playerController.PlayerJump ();
		}
	}

	public void OnPlayerHoldHitButton(){
		if (!isSpinning && !gameOver && !isSpecialCalled) {
			playerController.OnHitBtnHold ();
		}
	}

	public void OnPlayerReleaseHitButton(){
		if (!isSpinning && !gameOver && !isSpecialCalled) {
			playerController.OnHitBtnRelease ();
		}
	}

	public void SetScore(int score){
	}

	public void OnGetDiamond(string type, int points){
		// Only RED and BLUE are recognised; any other type string has no effect.
		if (type == "RED") {
			audioController.OnItemScoreAudio();
			scoreController.OnGetRedDiamond(points);
		} else if (type == "BLUE") {
			audioController.OnItemScore2Audio();
			scoreController.OnGetBlueDiamond(points);
		}
	}

	public void ShowInterstitialAds(){
		if (adsController.CheckInterstitialAds ()) {
			adsController.ShowInterstitialAds ();
		}
	}

	public void OnPauseButton(){
		// Each press toggles: pausing stops every timeline and switches almost at once to the
		// paused mixer snapshot, and unpausing reverses both.
		paused = !paused;
		if(paused){
			timeController.StopAll();
			pausedMixer.TransitionTo(0.01f);
		}else{
			timeController.NormalSpeedAll();
			unpausedMixer.TransitionTo(0.01f);
		}
		pausePanel.SetActive (paused);
	}

	public void OnRetryButton(){
		// Time and audio return to normal before the scene reloads, since a pause or game over may
		// have left them stopped or slowed.
		unpausedMixer.TransitionTo(0.15f);
		timeController.NormalSpeedAll();
		Application.LoadLevel ("InMode");
	}

	public void OnMenuButton(){
		unpausedMixer.TransitionTo(0.15f);
		timeController.NormalSpeedAll();
		Application.LoadLevel ("Menu1");
	}

	public void OnContinueBtn(){
		unpausedMixer.TransitionTo(0.15f);
		Application.LoadLevel ("InTotal");
	}

	public void SetPlayerMaxHealth(float value){
		// The maximum and current bar values are both set to the value truncated to int, so 99.7
		// shows as 99.
		hpBar.SetValueMax ((int)value);
		healthPoints = value;
		hpBar.SetValueCurrent((int)value);
	}

	public void OnPlayerHurt(){
		audioController.OnPlayerHurtAudio();
		hurtController.PlayHurtAnimation ();
	}

	public void SetAmmoValue(int value){
		ammoValue = value;
		ammo.text = ammoValue.ToString ();
	}

	public void SetSummonValue(int value){
		summon.text = summonValue.ToString ();
	}

	public void SetPlayerLives(int value){
		life.text = value.ToString ();
	}

	public void AddPlayerLives(int value){
		lifeValue = lifeValue + value;
		life.text = lifeValue.ToString ();
		audioController.OnItemLifeAudio ();
	}

	public void SetBlastValue(int value){
		blast.text = blastValue.ToString ();
	}

	/// <summary>
	/// Unlike SetAmmoValue, this also copies the new total into the player's rangeWeaponValue.
	/// </summary>
	public void OnGetAmmo(int value){
		ammoValue = ammoValue + value;
		ammo.text = ammoValue.ToString ();
		playerController.rangeWeaponValue = ammoValue;
	}

	public void AddSummonValue(int value){
		summonValue = summonValue + value;
		summon.text = summonValue.ToString ();
	}

	public void AddBlastValue(int value){
		blastValue = blastValue + value;
		blast.text = blastValue.ToString ();
	}

	/// <summary>
	/// Serializable so its transforms can be assigned as one group in the Inspector.
	/// </summary>
	[System.Serializable]
	public class SpawnPoints{
		public Transform playerSpawnPoint;
		public Transform enemiesSpawnPoint;
		public Transform summonSpawnPoint;
		public Transform itemSpawnPoint;
		public Transform scoreSpawnPoint;
		public Transform roadSpawnPoint;

		//particle spawnpoints
		public Transform fireballSpawnPoint;
		public Transform fireballTargetPoint;
	}
}
