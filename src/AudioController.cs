/*
 * Plays game sounds by sending "OnSetHasPlay" to a fixed slot in one of four GameObject arrays:
 * player, enemy, item and background. Each public method maps to exactly one slot. All of them are
 * silent when the "sfx" pref, default 1, is not 1. The mute state is read once in Start, so calls
 * made before Start still play.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{

	public GameObject[] playerAudio;
	public GameObject[] enemyAudio;
	public GameObject[] itemAudio;
	public GameObject[] backgroundAudio;
	private bool isMuted = false;
	void Start ()
	{
		if(PlayerPrefs.GetInt("sfx",1) == 1) isMuted = false;
		else isMuted = true;
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	/// <summary>
	/// Index 1 plays the air summon sound, index 0 the ground summon sound, and any other value
	/// plays nothing.
	/// </summary>
	public void CallEnemiesAudio (int index)
	{
		if (index == 1) OnEnemyAirSummonedAudio ();
		else if (index == 0)
			OnEnemyGroundSummonedAudio ();
	}

	public void OnPlayerJumpAudio ()
	{
		// Each method indexes its array directly, so a missing slot throws
		// IndexOutOfRangeException unless sound is muted.
		if (!isMuted)
			playerAudio [0].SendMessage ("OnSetHasPlay");
	}

	public void OnPlayerAttackAudio ()
	{
		if (!isMuted)
			playerAudio [1].SendMessage ("OnSetHasPlay");
	}

	public void OnPlayerShootAudio ()
	{
		if (!isMuted)
			playerAudio [2].SendMessage ("OnSetHasPlay");
	}

	public void OnPlayerSummonAudio ()
	{
		if (!isMuted)
			playerAudio [3].SendMessage ("OnSetHasPlay");
	}

	public void OnPlayerBlastAudio ()
	{
		if (!isMuted)
			playerAudio [4].SendMessage ("OnSetHasPlay");
	}

	public void OnPlayerHurtAudio ()
	{
		if (!isMuted)
			playerAudio [5].SendMessage ("OnSetHasPlay");
	}
	public void OnPlayerChargedAudio()
	{
		if(!isMuted)
			playerAudio[6].SendMessage("OnSetHasPlay");
	}

	public void OnEnemyAirSummonedAudio ()
	{
		if (!isMuted)
			enemyAudio [0].SendMessage ("OnSetHasPlay");
	}

	public void OnEnemyGroundSummonedAudio ()
	{
		if (!isMuted)
			enemyAudio [1].SendMessage ("OnSetHasPlay");
	}

	public void OnBossEscapeAudio ()
	{
		if (!isMuted)
			enemyAudio [2].SendMessage ("OnSetHasPlay");
	}

	public void OnEnemyLandDieAudio ()
	{
		if (!isMuted)
			enemyAudio [3].SendMessage ("OnSetHasPlay");
	}

	public void OnEnemyAirDieAudio ()
	{
		// Uses slot 9 rather than the next one in order, so enemyAudio needs at least ten entries.
		if (!isMuted)
			enemyAudio [9].SendMessage ("OnSetHasPlay");
	}

	public void OnEnemySpringAudio ()
	{
		if (!isMuted)
			enemyAudio [4].SendMessage ("OnSetHasPlay");
	}

	public void OnBossLoseAudio ()
	{
		if (!isMuted)
			enemyAudio [5].SendMessage ("OnSetHasPlay");
	}

	public void OnBossSkillAudio ()
	{
		if (!isMuted)
			enemyAudio [6].SendMessage ("OnSetHasPlay");
	}

	public void OnBossWoundedAudio ()
	{
		if (!isMuted)
			enemyAudio [7].SendMessage ("OnSetHasPlay");
	}

	public void OnBossWeaponExplodeAudio ()
	{
		if (!isMuted)
			enemyAudio [8].SendMessage ("OnSetHasPlay");
	}

	public void OnItemScoreAudio ()
	{
		if (!isMuted)
			itemAudio [0].SendMessage ("OnSetHasPlay");
	}

	public void OnItemScore2Audio ()
	{
		if (!isMuted)
			itemAudio [1].SendMessage ("OnSetHasPlay");
	}

	public void OnItemAmmoAudio ()
	{
		// Uses slot 5, so itemAudio needs at least six entries.
		if (!isMuted)
			itemAudio [5].SendMessage ("OnSetHasPlay");
	}

	public void OnItemLifeAudio ()
	{
		if (!isMuted)
			itemAudio [3].SendMessage ("OnSetHasPlay");
	}

	public void OnItemClickAudio ()
	{
		if (!isMuted)
			itemAudio [4].SendMessage ("OnSetHasPlay");
	}

	public void OnBGSceneChangeAudio ()
	{
		if (!isMuted)
			backgroundAudio [0].SendMessage ("OnSetHasPlay");
	}

	public void OnBGEarthquakeAudio ()
	{
		if (!isMuted)
			backgroundAudio [1].SendMessage ("OnSetHasPlay");
	}

	public void OnBGPlayerDiesAudio ()
	{
		// Uses slot 3, so backgroundAudio needs at least four entries.
		if (!isMuted)
			backgroundAudio [3].SendMessage ("OnSetHasPlay");
	}
}
