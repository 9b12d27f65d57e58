// The host's part for the run's scene, InGame2: it builds the scene from the game's own classes
// the way the scene file holds them, with the prefabs as assets and blank placeholders for art and
// sound. Components added here wake at the first frame, as a loaded scene's objects do.
using Chronos;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Builds the scene and keeps a handle on each piece it makes, so the run's driver can read the
/// game's texts and panels and call into its controllers. Build assigns every public field.
/// </summary>
public class InGame2Scene
{
    /// <summary>
    /// Layer index shared by the ground and every road piece. Suit and LandEnemy turn it into a
    /// mask as 1 &lt;&lt; 8 = 256, so their ground checks see only objects on this layer.
    /// </summary>
    public const int GroundLayer = 8;

    public GameController game;
    public ScoreController score;
    public BossSpawnController bossSpawner;
    public TimeController timeController;
    public AudioController audio;
    public CameraControllerGame cameraController;
    public AdsController ads;
    public EnergyBar healthBar;
    public Text life, ammo, summon, blast, scoreText, highscoreText, diamondsText;
    public GameObject gameOverPanel, pausePanel, summonPanel, hurtPanel, bossLife, venomButton;
    public PoolScript rangePool, roadPool;
    public PoolScript[] enemyPools;
    public AudioMixer mixer;
    public GameObject[] suits, spinSkills, items, diamondGroups;
    public GameObject summonSkill, blastSkill, boss, bossWeapon, lifeUp;

    /// <summary>
    /// Looked up by tag on each read instead of being stored, because GameController spawns the
    /// suit and GameOverController.OnGameOverHide spawns a new one after a revive. It is null while
    /// no object tagged Arachno is found.
    /// </summary>
    public GameObject player { get { return GameObject.FindGameObjectWithTag("Arachno"); } }

    /// <summary>Loads InGame2 (the name the ad controllers check) and builds it.</summary>
    public static InGame2Scene Build()
    {
        // The level is loaded before any object is made, so its name is already InGame2 when the
        // components added below wake at the first frame.
        Application.LoadLevel("InGame2");
        InGame2Scene s = new InGame2Scene();

        // The Timekeeper object holds the Chronos Timekeeper and three global clocks: Root has no
        // parent, and Player and World both have Root as parent. Root's scale therefore reaches
        // everything timed, while Player or World can be changed on its own.
        GameObject keeper = Make("Timekeeper", null, "Timekeeper");
        keeper.AddComponent<Timekeeper>();
        Clock(keeper, "Root", null);
        Clock(keeper, "Player", "Root");
        Clock(keeper, "World", "Root");
        // TimeController sits on the object tagged Timekeeper, which is where GameOverController
        // looks it up by tag to call NormalSpeedAll after a revive.
        s.timeController = keeper.AddComponent<TimeController>();

        // The ground is a 60 by 1 box centred at y = -1, so its top edge is at y = -0.5. Its layer
        // is GroundLayer, so the player's and land enemies' ground masks include it.
        GameObject ground = Make("Ground");
        ground.layer = GroundLayer;
        ground.transform.position = new Vector3(0, -1, 0);
        ground.AddComponent<BoxCollider2D>().size = new Vector2(60, 1);

        // Sets the audio field; this step needs nothing built after it.
        s.BuildAudio();
        // Each field gets its own prefab asset; the ParticleManager's Play methods instantiate
        // copies of these assets and never move the assets themselves.
        ParticleManager particles = Make("Particles", null, "Particles").AddComponent<ParticleManager>();
        particles.blackFireball = Prefab("BlackFireball");
        particles.spikyAura = Prefab("SpikyAura");
        particles.fire = Prefab("Fire");
        particles.bossBlood = Prefab("BossBlood");
        particles.fireNormal = Prefab("FireNormal");
        particles.snow = Prefab("Snow");
        particles.rain = Prefab("Rain");
        particles.explosion = Prefab("Explosion");
        particles.bloodHeavy = Prefab("BloodHeavy");

        // The camera sits at z = -10, in front of the z = 0 plane where every object built here is
        // placed.
        GameObject camera = Make("MainCamera", null, "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        s.cameraController = camera.AddComponent<CameraControllerGame>();
        Make("VibrateController").AddComponent<VibrateControlInGAme>();

        // Timed on the World clock like the rest of the level, so a change to World's or Root's
        // time scale reaches the background too.
        GameObject background = Make("Background");
        Timed(background, "World");
        background.AddComponent<Renderer>();
        background.AddComponent<AnimationBackground>().speed = 0.1f;
        GameObject weather = Make("Weather");
        Timed(weather, "World");
        EffectController effects = weather.AddComponent<EffectController>();
        // Snow and rain both start at (0, 6), six units above the ground's centre line.
        effects.snowSpawnPoint = Point("SnowSpawnPoint", 0, 6);
        effects.rainSpawnPoint = Point("RainSpawnPoint", 0, 6);

        // The health bar is tagged HealthBar and is also handed to GameController as hpBar in
        // BuildManager.
        s.healthBar = Make("HealthBar", null, "HealthBar").AddComponent<EnergyBar>();
        // Shot gets a null clock here, so the venom prefab has no Timeline. RangeWeaponController
        // is then added to the same prefab object that the pool holds as pooledObject.
        s.rangePool = Pool("RangePool", "RangePool", Shot("Venom", "Range", null), 5);
        s.rangePool.pooledObject.AddComponent<RangeWeaponController>();
        // This first road pool is kept as roadPool and becomes entry 0 of GameController.roadPool
        // in BuildManager.
        s.roadPool = Pool("RoadPool", "Untagged", Road(), 3);
        // Pools in order: land enemies, air enemies, traps. Each Pool call gets a freshly made
        // prefab. Program sums the active objects across these three when it prints the enemy
        // count.
        s.enemyPools = new[] { Pool("LandEnemyPool", "Untagged", s.LandEnemy(), 5), Pool("AirEnemyPool", "Untagged", s.AirEnemy(), 5), Pool("TrapPool", "Untagged", TrapEnemy(), 3) };

        // The order matters. BuildUi must come before BuildManager, which hands the UI texts and
        // panels to GameController and ScoreController. BuildAds comes last because it reads the
        // GameOverController from gameOverPanel.
        s.BuildUi();
        s.BuildManager();
        s.BuildAds();
        return s;
    }

    void BuildAudio()
    {
        GameObject root = Make("Audio", null, "Audio");
        audio = root.AddComponent<AudioController>();
        // Four groups of audio channels: 7 for the player, 10 for enemies, 6 for items and 4 for
        // the background. Each channel is a child of the Audio object with its own AudioSource.
        audio.playerAudio = Sounds(root, "Player", 7);
        audio.enemyAudio = Sounds(root, "Enemy", 10);
        audio.itemAudio = Sounds(root, "Item", 6);
        audio.backgroundAudio = Sounds(root, "Background", 4);
        GameObject bgAudio = Make("BGAudio", null, "BGAudio");
        // The click source is added on the BGAudio object itself, the same object
        // BGAudioController sits on.
        bgAudio.AddComponent<BGAudioController>().clickAudio = bgAudio.AddComponent<AudioSource>();
        GameObject music = Make("BGMusic");
        // The music clip is 120 seconds long and plays through its own AudioSource on BGMusic.
        music.AddComponent<AudioSource>().clip = new AudioClip("music", 120f);
        music.AddComponent<AudioBGInGame>();
    }

    /// <summary>
    /// Makes count child objects under root, named from kind and the index. For kind Player with
    /// count 7, that gives PlayerAudio0 to PlayerAudio6, each with one 0.5 s clip named
    /// PlayerSound0 to PlayerSound6.
    /// </summary>
    static GameObject[] Sounds(GameObject root, string kind, int count)
    {
        GameObject[] sounds = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            sounds[i] = Make(kind + "Audio" + i, root.transform);
            sounds[i].AddComponent<AudioSource>();
            sounds[i].AddComponent<AudioInGame>().clips = new[] { new AudioClip(kind + "Sound" + i, 0.5f) };
        }
        return sounds;
    }

    /// <summary>
    /// Labels and panels are plain scene objects with the needed UI components.
    /// </summary>
    void BuildUi()
    {
        life = Label("LifeText");
        ammo = Label("AmmoText");
        summon = Label("SummonText");
        blast = Label("BlastText");
        scoreText = Label("ScoreText");
        highscoreText = Label("HighscoreText");
        diamondsText = Label("DiamondsText");
        venomButton = Make("VenomButton");
        venomButton.AddComponent<Button>();
        summonPanel = Make("SummonPanel");
        summonPanel.AddComponent<Animator>();
        summonPanel.AddComponent<SummonPanelController>();
        Make("Image", summonPanel.transform).AddComponent<Image>();
        hurtPanel = Make("HurtPanel");
        hurtPanel.AddComponent<Animator>();
        hurtPanel.AddComponent<HurtPanelController>();
        // The game-over panel starts inactive. GameOverController.OnGameOverCalled activates it,
        // and Program watches its activeSelf to detect the end of a run.
        gameOverPanel = Make("GameOverPanel");
        gameOverPanel.AddComponent<GameOverController>();
        gameOverPanel.SetActive(false);
        pausePanel = Make("PausePanel");
        // The boss health panel starts hidden with its Slider child. It is handed to both
        // GameController and BossSpawnController below.
        bossLife = Make("BossHealthPanel");
        Make("Slider", bossLife.transform).AddComponent<Slider>();
        bossLife.SetActive(false);
    }

    void BuildManager()
    {
        // GameController, ScoreController and BossSpawnController share this object tagged
        // Manager. GameOverController finds GameController through that tag, and Program sends
        // OnSpinningHasStarted to it. The Timeline puts all three on the World clock.
        GameObject manager = Make("Manager", null, "Manager");
        Timed(manager, "World");
        game = manager.AddComponent<GameController>();
        score = manager.AddComponent<ScoreController>();
        bossSpawner = manager.AddComponent<BossSpawnController>();

        // The index passed to Suit is used only in the sprite name, for example
        // ArachnoVenomSprite1.
        suits = new[] { Suit("Arachno", 0), Suit("ArachnoVenom", 1) };
        // Both spin prefabs are tagged Spin. Program finds every Spin-tagged object and ends each
        // one four seconds after first seeing it.
        spinSkills = new[] { Skill("SpinningSkill", "Spin"), Skill("SpinningSkillVenom", "Spin") };
        summonSkill = Skill("Summon", "Summon");
        // The blast prefab gets no collider of its own. Its child Beam, tagged Blast, carries an 8
        // by 1 box, the Animator and BlastController. Program schedules OnBlastFinished one second
        // after it first sees that Animator.
        blastSkill = Prefab("BlastSkill");
        GameObject beam = Make("Beam", blastSkill.transform, "Blast");
        beam.AddComponent<BoxCollider2D>().size = new Vector2(8, 1);
        beam.AddComponent<Animator>();
        beam.AddComponent<BlastController>();
        // Items get a 0.1 speed with a minus sign, the same sign the enemies' speeds carry. The
        // ammo item gives 5 and the health item recovers 100.
        ItemAmmoController ammoItem = Item<ItemAmmoController>("AmmoItem", "Ammo");
        ammoItem.speed = -0.1f;
        ammoItem.ammoQuantity = 5;
        ItemHealthController healthItem = Item<ItemHealthController>("HealthItem", "FirstAid");
        healthItem.speed = -0.1f;
        healthItem.healthRecover = 100;
        ItemSpinController spinItem = Item<ItemSpinController>("SpinItem", "ItemSpin");
        spinItem.speed = -0.1f;
        // The third item is a blue diamond prefab worth 5 that does not home, unlike the blue
        // diamond a land enemy carries.
        items = new[] { ammoItem.gameObject, healthItem.gameObject, Diamond("BigDiamond", "BLUE", 5, false), spinItem.gameObject };
        // Diamond groups hold 3 and 5 red diamonds, each worth 1.
        diamondGroups = new[] { DiamondGroup("DiamondLine", 3), DiamondGroup("DiamondArc", 5) };

        game.availableSuits = suits;
        game.spinSkillSuits = spinSkills;
        game.summonSprites = new[] { new Sprite("SummonArachno"), new Sprite("SummonVenom") };
        // Three road pools of 3 copies each, nine pieces in all. Each Road() call makes a separate
        // prefab.
        game.roadPool = new[] { roadPool, Pool("RoadPool2", "Untagged", Road(), 3), Pool("RoadPool3", "Untagged", Road(), 3) };
        game.enemiesPool = enemyPools;
        game.hpBar = healthBar;
        game.playerSpecials = new[] { summonSkill, blastSkill };
        game.items = items;
        game.groupOfDiamonds = diamondGroups;
        game.hurtPanel = hurtPanel;
        game.summonPanel = summonPanel;
        game.gameoverPanel = gameOverPanel;
        game.pausePanel = pausePanel;
        game.bossHealthPanel = bossLife;
        game.venomBtn = venomButton;
        game.summonUI = Make("SummonButton");
        game.blastUI = Make("BlastButton");
        game.life = life;
        game.ammo = ammo;
        game.summon = summon;
        game.blast = blast;
        // One mixer with two snapshots. GameOverController transitions to unpausedMixer over 0.15
        // s after a revive.
        mixer = new AudioMixer { name = "Mixer" };
        game.pausedMixer = new AudioMixerSnapshot { name = "Paused", audioMixer = mixer };
        game.unpausedMixer = new AudioMixerSnapshot { name = "Unpaused", audioMixer = mixer };
        // All spawn points are in world coordinates. The player starts left of centre at x = -5.4,
        // and enemies, items, score and road appear to the right at x = 12 to 14. The road point's
        // y of -1 matches the ground's centre line.
        game.spawnPoints = new GameController.SpawnPoints
        {
            playerSpawnPoint = Point("PlayerSpawnPoint", -5.4f, 0),
            enemiesSpawnPoint = Point("EnemiesSpawnPoint", 12, 0),
            summonSpawnPoint = Point("SummonSpawnPoint", -8, 1),
            itemSpawnPoint = Point("ItemSpawnPoint", 12, 0.5f),
            scoreSpawnPoint = Point("ScoreSpawnPoint", 12, 1),
            roadSpawnPoint = Point("RoadSpawnPoint", 14, -1),
            fireballSpawnPoint = Point("FireballSpawnPoint", -6, 4),
            fireballTargetPoint = Point("FireballTargetPoint", 10, 0),
        };

        score.scoreText = scoreText;
        score.highscoreText = highscoreText;
        score.diamondsText = diamondsText;

        // The boss is tagged Boss and timed on World. Program uses that tag to report when a boss
        // arrives and leaves. BloodSpawnPoint gets no local offset, so it sits at the boss's own
        // origin.
        boss = Prefab("Boss", "Boss");
        Timed(boss, "World");
        boss.AddComponent<Animator>();
        boss.AddComponent<BoxCollider2D>().size = new Vector2(3, 3);
        BossController bossController = boss.AddComponent<BossController>();
        bossController.bloodSpawnPoint = Make("BloodSpawnPoint", boss.transform).transform;
        bossWeapon = Prefab("BossWeapon");
        Timed(bossWeapon, "World");
        bossWeapon.AddComponent<Animator>();
        bossWeapon.AddComponent<BoxCollider2D>();
        BossWeaponController weapon = bossWeapon.AddComponent<BossWeaponController>();
        // The weapon's explosion is a child with its own 3 by 3 collider and starts inactive.
        weapon.explosion = Make("Explosion", bossWeapon.transform);
        weapon.explosion.AddComponent<BoxCollider2D>().size = new Vector2(3, 3);
        weapon.explosion.AddComponent<BossWeaponExplodeControl>();
        weapon.explosion.SetActive(false);
        bossController.bossWeapon = bossWeapon;
        lifeUp = Prefab("LifeUp");
        Timed(lifeUp, "World");
        lifeUp.AddComponent<LifeUpController>();
        bossSpawner.boss = boss;
        bossSpawner.lifeUp = lifeUp;
        bossSpawner.bossLife = bossLife;
        // Entry 0 is the point named BossSpawnPoint at (15, 0); entry 1 is the one named
        // BossExitPoint at (15, 3).
        bossSpawner.bossSpawnPosition = new[] { Point("BossSpawnPoint", 15, 0), Point("BossExitPoint", 15, 3) };
    }

    void BuildAds()
    {
        // Four ad controllers sit on child objects under one manager tagged AdsManager, and all
        // four are set to load. gameoverController comes from the panel made in BuildUi.
        GameObject manager = Make("AdsManager", null, "AdsManager");
        ads = manager.AddComponent<AdsController>();
        ads.admobController = Make("Admob", manager.transform).AddComponent<AdmobController>();
        ads.admobController.ANDROID_INTERSTITIAL_ID = "admob-interstitial";
        ads.admobController.ANDROID_BANNER_ID = "admob-banner";
        ads.unityController = Make("UnityAds", manager.transform).AddComponent<UnityAdsController>();
        ads.chartboostController = Make("Chartboost", manager.transform).AddComponent<ChartboostController>();
        ads.colonyController = Make("AdColony", manager.transform).AddComponent<AdColonyController>();
        ads.colonyController.GPGameID = "adcolony-app";
        ads.colonyController.GPInterstitialID = "adcolony-interstitial";
        ads.colonyController.GPRewardVideoID = "adcolony-video";
        ads.gameoverController = gameOverPanel.GetComponent<GameOverController>();
        ads.watchAdsButton = Make("WatchAdsButton").AddComponent<Button>();
        ads.shouldLoadChartboost = ads.shouldLoadAdmob = ads.shouldLoadUnityAds = ads.shouldLoadAdColony = true;
        ads.interstitialFrequency = 3;
    }

    GameObject Suit(string name, int index)
    {
        // Every suit prefab is tagged Arachno, which is the tag the player property searches for.
        // It runs on the Player clock, so its time can be scaled apart from World.
        GameObject suit = Prefab(name, "Arachno");
        Timed(suit, "Player");
        suit.AddComponent<Rigidbody2D>();
        suit.AddComponent<BoxCollider2D>();
        ArachnoController player = suit.AddComponent<ArachnoController>();
        player.arachnoGraphic = Make("GraphicSprite", suit.transform);
        player.arachnoGraphic.AddComponent<SpriteRenderer>().sprite = new Sprite(name + "Sprite" + index);
        player.arachnoGraphic.AddComponent<Animator>();
        player.arachnoGraphic.AddComponent<MeleeGraphic>();
        // The melee weapon, tagged Melee, is a child one unit ahead of the suit with a 1.5 box.
        // Program pairs only colliders with different roots, so it never touches its own suit.
        player.meleeWeapon = Make("MeleeWeapon", suit.transform, "Melee");
        player.meleeWeapon.transform.localPosition = new Vector3(1, 0, 0);
        player.meleeWeapon.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
        player.meleeWeapon.AddComponent<MeleeWeaponController>();
        player.chargeImage = Make("ChargeImage", suit.transform);
        player.chargeImage.AddComponent<Animator>();
        // The ground check sits half a unit below the suit's origin, and the mask 256 limits it to
        // GroundLayer.
        player.groundCheck = Make("GroundCheck", suit.transform).transform;
        player.groundCheck.localPosition = new Vector3(0, -0.5f, 0);
        player.whatIsGround = 1 << GroundLayer;
        // Three bubble points fan out from the front. i = 0 gives y = 0.3 at 20°, i = 1 gives 0 at
        // 0°, and i = 2 gives -0.3 at -20°.
        player.bubbleSpawnPoints = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            player.bubbleSpawnPoints[i] = Make("BubbleSpawnPoint" + i, suit.transform);
            player.bubbleSpawnPoints[i].transform.localPosition = new Vector3(0.8f, 0.3f * (1 - i), 0);
            player.bubbleSpawnPoints[i].transform.localRotation = Quaternion.Euler(0, 0, 20 * (1 - i));
        }
        // The bubble has no clock, while the slash runs on the Player clock.
        player.bubbleVenom = Shot("Bubble", "Bubble", null);
        player.slash = Shot("Slash", "Slash", "Player");
        player.bubbleSpeed = 300f;
        player.slashSpeed = 500;
        player.venomSpeed = 400f;
        player.attackWaitTime = 0.3f;
        player.shootWaitTime = 0.5f;
        return suit;
    }

    static GameObject Shot(string name, string tag, string clock)
    {
        GameObject shot = Prefab(name, tag);
        if (clock != null) Timed(shot, clock);
        // Gravity scale is 0, and Program's physics moves only gravity-free bodies by their
        // velocity, so shots fly.
        shot.AddComponent<Rigidbody2D>().gravityScale = 0;
        shot.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        return shot;
    }

    /// <summary>
    /// Skills get a 2 by 2 collider and no Timeline or body.
    /// </summary>
    static GameObject Skill(string name, string tag)
    {
        GameObject skill = Prefab(name, tag);
        skill.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
        return skill;
    }

    static GameObject Road()
    {
        // Roads are on GroundLayer, so ground checks succeed on them as on the ground, and each
        // piece is 6 wide.
        GameObject road = Prefab("Road", "Road");
        road.layer = GroundLayer;
        road.AddComponent<BoxCollider2D>().size = new Vector2(6, 1);
        return road;
    }

    GameObject LandEnemy()
    {
        GameObject enemy = Enemy("LandEnemy", "Enemies", true);
        EnemyLandController land = enemy.AddComponent<EnemyLandController>();
        land.speed = -0.25f;
        land.damageWhenHit = 75;
        land.score = 20;
        // Each land enemy prefab gets its own homing blue diamond worth 2.
        land.blueDiamond = Diamond("BlueDiamond", "BLUE", 2, true);
        // Two ground checks at x = -0.3 and x = 0.3 under the body use the same mask as the
        // player.
        land.groundCheck = Make("GroundCheck", enemy.transform).transform;
        land.groundCheck.localPosition = new Vector3(-0.3f, -0.5f, 0);
        land.groundCheck2 = Make("GroundCheck2", enemy.transform).transform;
        land.groundCheck2.localPosition = new Vector3(0.3f, -0.5f, 0);
        land.whatIsGround = 1 << GroundLayer;
        // Find("Graphic") relies on Enemy having already made that child.
        enemy.transform.Find("Graphic").gameObject.AddComponent<LandEnemyAnimator>();
        return enemy;
    }

    GameObject AirEnemy()
    {
        GameObject enemy = Enemy("AirEnemy", "Enemies", true);
        EnemyAirController air = enemy.AddComponent<EnemyAirController>();
        air.speedMove = -0.25f;
        air.damageWhenHit = 50;
        air.score = 20;
        air.redDiamond = Diamond("RedDiamond", "RED", 1, true);
        // This call works because Enemy added a Rigidbody2D when body was true. Zero gravity lets
        // Program's physics move the enemy.
        enemy.GetComponent<Rigidbody2D>().gravityScale = 0;
        return enemy;
    }

    static GameObject TrapEnemy()
    {
        // A trap has no Rigidbody2D, so Program's physics never moves it by velocity.
        GameObject trap = Enemy("Trap", "Trap", false);
        trap.AddComponent<EnemyTrapController>().speed = -0.25f;
        trap.GetComponent<EnemyTrapController>().damageWhenHit = 100;
        return trap;
    }

    static GameObject Enemy(string name, string tag, bool body)
    {
        GameObject enemy = Prefab(name, tag);
        Timed(enemy, "World");
        if (body) enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<BoxCollider2D>();
        Make("Graphic", enemy.transform).AddComponent<Animator>();
        return enemy;
    }

    /// <summary>
    /// Returns the component rather than the object; callers reach the object through .gameObject.
    /// </summary>
    static T Item<T>(string name, string tag) where T : BaseBehaviour, new()
    {
        GameObject item = Prefab(name, tag);
        Timed(item, "World");
        item.AddComponent<BoxCollider2D>();
        return item.AddComponent<T>();
    }

    /// <summary>
    /// Makes a new prefab and dresses it. DiamondGroup instead dresses plain child objects through
    /// the overload below.
    /// </summary>
    static GameObject Diamond(string name, string type, int points, bool homing)
    {
        GameObject diamond = Prefab(name);
        Diamond(diamond, type, points, homing);
        return diamond;
    }

    static void Diamond(GameObject diamond, string type, int points, bool homing)
    {
        Timed(diamond, "World");
        diamond.AddComponent<Animator>();
        diamond.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        DiamondController controller = diamond.AddComponent<DiamondController>();
        controller.diamondType = type;
        controller.diamondPoints = points;
        controller.autoSend = homing;
        controller.sendSpeed = 8f;
    }

    /// <summary>
    /// Children are spaced 0.8 apart along x. With a count of 5 they sit at x = 0, 0.8, 1.6, 2.4
    /// and 3.2. None of them home.
    /// </summary>
    static GameObject DiamondGroup(string name, int count)
    {
        GameObject group = Prefab(name);
        for (int i = 0; i < count; i++)
        {
            GameObject diamond = Make("RedDiamond" + i, group.transform);
            diamond.transform.localPosition = new Vector3(i * 0.8f, 0, 0);
            Diamond(diamond, "RED", 1, false);
        }
        return group;
    }

    static PoolScript Pool(string name, string tag, GameObject prefab, int amount)
    {
        PoolScript pool = Make(name, null, tag).AddComponent<PoolScript>();
        pool.pooledObject = prefab;
        pool.pooledAmount = amount;
        return pool;
    }

    static void Clock(GameObject keeper, string key, string parentKey)
    {
        // Several GlobalClock components sit on one object and are told apart only by key.
        GlobalClock clock = keeper.AddComponent<GlobalClock>();
        clock.key = key;
        clock.parentKey = parentKey;
    }

    static Timeline Timed(GameObject go, string clock)
    {
        Timeline timeline = go.AddComponent<Timeline>();
        timeline.globalClockKey = clock;
        return timeline;
    }

    static Text Label(string name) { return Make(name).AddComponent<Text>(); }

    /// <summary>
    /// No parent is set, so x and y are world coordinates.
    /// </summary>
    static Transform Point(string name, float x, float y)
    {
        GameObject point = Make(name);
        point.transform.position = new Vector3(x, y, 0);
        return point.transform;
    }

    static GameObject Prefab(string name, string tag = "Untagged")
    {
        GameObject prefab = Engine.Prefab(name);
        prefab.tag = tag;
        return prefab;
    }

    static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent;
        return go;
    }
}
