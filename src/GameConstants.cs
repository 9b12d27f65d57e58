/*
 * Holds the string constants shared across the game: leaderboard and achievement identifiers for
 * each store service, saved-setting keys, in-app product IDs and object tags. Every member is
 * const, so callers read it through the type name without any component instance, and each value
 * is compiled into the code that references it.
 */
using UnityEngine;

/// <summary>
/// Deriving from MonoBehaviour lets this be attached to a scene object, though no member here needs
/// an instance.
/// </summary>
public class GameConstants : MonoBehaviour {

  /// <summary>
  /// There is one leaderboard ID per platform; a caller has to pick the one for the current build
  /// target.
  /// </summary>
  public const string GOOGLE_LEADERBOARD_NAME = "longest_run";
  public const string GOOGLE_LEADERBOARD_ID = "GOOGLE_LEADERBOARD_ID_PLACEHOLDER";
  public const string IOS_LEADERBOARD_ID  = "com.ninjasoldier.longestrun";
  public const string AMAZON_LEADERBOARD_ID = "longest_run";

  /// <summary>
  /// These five achievement keys and the five below are paired by their trailing number, one set
  /// per service.
  /// </summary>
  public const string ACHVMNT_1 =  "ninjasoldier_run_beginner";
  public const string ACHVMNT_2 =  "ninjasoldier_run_apprentice";
  public const string ACHVMNT_3 =  "ninjasoldier_run_slayer";
  public const string ACHVMNT_4 =  "ninjasoldier_run_master";
  public const string ACHVMNT_5 =  "ninjasoldier_run_invincible";


  public const string GoogleACHVMNT_1 = "GOOGLE_ACHIEVEMENT_1_ID_PLACEHOLDER";
  public const string GoogleACHVMNT_2 =  "GOOGLE_ACHIEVEMENT_2_ID_PLACEHOLDER";
  public const string GoogleACHVMNT_3 =  "GOOGLE_ACHIEVEMENT_3_ID_PLACEHOLDER";
  public const string GoogleACHVMNT_4 =  "GOOGLE_ACHIEVEMENT_4_ID_PLACEHOLDER";
  public const string GoogleACHVMNT_5 =  "GOOGLE_ACHIEVEMENT_5_ID_PLACEHOLDER";



  //PREFS FLAGS 

  public const string ADS    = "ads";
  /// <summary>
  /// Changing the text of a key leaves any value saved under the old text unread.
  /// </summary>
  public const string gameMode = "GameMode";
  public const string Ground = "Ground";
  public const string vSpeed = "vSpeed";
  public const string Music  = "music";
  public const string Sfx    = "sfx";
  public const string Vibration  = "vibration";
  public const string HighScore = "high";
  public const string Distance  = "distance";
  public const string Diamonds  = "diamonds";
  public const string Life  = "life";
  public const string Health    = "Health";
  public const string Ammo  = "ammo";
  public const string Summon    = "summon";
  public const string Blast  = "blast";
  public const string Suit    = "suit";
  public const string gameModeAdvanced    = "Advanced";
  public const string gameModeClassic    = "Classic";

  /// <summary>
  /// The product IDs come in two parallel sets of four, one per store, matched by their trailing
  /// number.
  /// </summary>
  public const string DIAMOND1= "diamond_500";
  public const string DIAMOND2= "diamond_1200";
  public const string DIAMOND3= "diamond_2800";
  public const string DIAMOND4= "diamond_6400"; 

  public const string IOS_DIAMOND1= "ninja_diamond_500";
  public const string IOS_DIAMOND2= "ninja_diamond_1200";
  public const string IOS_DIAMOND3= "ninja_diamond_2800";
  public const string IOS_DIAMOND4= "ninja_diamond_6400"; 

  //TAGS
  public const string TAGEnemy  = "Enemies";
  public const string TAGTrap  = "Trap";
  public const string TAGAudio  = "Audio";
  public const string TAGPlayer  = "Arachno";
  public const string TAGRange    = "Range";
  public const string TAGManager    = "Manager";
  public const string TAGRoadCheck    = "RoadCheck";
  public const string TAGMelee    = "Melee";
  public const string TAGSpin    = "Spin";
  public const string TAGBubble    = "Bubble";
  public const string TAGSlash    = "Slash";
  public const string TAGSummon    = "Summon";
  public const string TAGBlast    = "Blast";
  public const string TAGRoad    = "Road";
  public const string TAGTimekeeper    = "Timekeeper";
  public const string TAGParticles    = "Particles";
  public const string TAGBoss    = "Boss";
  public const string TAGDestroy    = "Destroy";
  public const string TAGUntagged    = "Untagged";
  public const string TAGHealthbar    = "HealthBar";
  public const string TAGTrapLeft    = "CheckTrapLeft";
  public const string TAGTrapRight    = "CheckTrapRight";

  /// <summary>
  /// TAGItemAmmo differs from the Ammo setting key only by letter case, so swapping the two would
  /// fail silently.
  /// </summary>
  public const string TAGItemAmmo    = "Ammo";
  public const string TAGItemSpin    = "ItemSpin";
  public const string TAGItemFirstAid    = "FirstAid";
  public const string TAGAdsManager    = "AdsManager";
  public const string TAGGameCenter    = "GameCenter";




}
