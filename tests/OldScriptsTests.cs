/*
 * Tests the older scripts by building small scenes by hand, wiring their public fields, then
 * driving them with Engine.Frame, Engine.Run, Engine.Press, Engine.Touch and SendMessage and
 * asserting on components, saved values and logged errors. The helpers build the shared pieces: Gm
 * makes the GameManagement object, Player makes the player and Enemy makes enemies. Each helper
 * must run before the first Engine.Frame of a test so that the new components wake together. The
 * test class relies on GameTest's constructor to reset the engine, so no state carries from one
 * test to the next.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The older scripts: GameManagement object, GUITexture buttons, sprite sheets.</summary>
public class OldScriptsTests : GameTest
{
    /// <summary>
    /// Set by Gm, so tests that use them must call Gm first; combo holds the same object as
    /// aff.comboEffect.
    /// </summary>
    GameObject gm, combo;
    ControlScores scores;
    ControlAffactionOther aff;

    /// <summary>
    /// A null tag becomes "Untagged". The parent test uses Unity's object-to-bool conversion, so a
    /// null or destroyed parent leaves the object at the root. The parent is attached after the
    /// components are added.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null, string tag = null, params Type[] types)
    {
        GameObject go = Make(name, tag ?? "Untagged", types);
        if (parent) go.transform.parent = parent.transform;
        return go;
    }

    static T Get<T>(GameObject go) where T : class { return go.GetComponent<T>(); }
    /// <summary>
    /// Counts Engine.errors entries containing "SendMessage &lt;name&gt; has". The trailing " has"
    /// stops one name from matching a longer one, so OnSet would not count OnSetCombo. The tests
    /// read these entries as evidence that a message was sent.
    /// </summary>
    static int Sent(string message) { return Engine.errors.FindAll(e => e.Contains("SendMessage " + message + " has")).Count; }
    /// <summary>
    /// Text reads a GUIText and Alpha reads a GUITexture's colour alpha. Offset reads the
    /// material's texture offset, which tells which cell of a sprite sheet is showing.
    /// </summary>
    static string Text(GameObject go) { return Get<GUIText>(go).text; }
    static float Alpha(GameObject go) { return Get<GUITexture>(go).color.a; }
    static Vector2 Offset(GameObject go) { return Get<Renderer>(go).material.mainTextureOffset; }

    /// <summary>
    /// Builds the GameManagement object with its two controllers and every object they point at:
    /// score and orb texts, the hurt overlay, the combo object with its sprite sheet child, the
    /// life-effect prefab and a vibration controller.
    /// </summary>
    void Gm()
    {
        gm = Go("GameManagement", null, null, typeof(ControlScores), typeof(ControlAffactionOther));
        scores = Get<ControlScores>(gm);
        aff = Get<ControlAffactionOther>(gm);
        scores.scoreText = Go("Score", null, null, typeof(GUIText));
        scores.orbsText = Go("Orbs", null, null, typeof(GUIText));
        aff.hurtPlayer = Go("Hurt", null, null, typeof(GUITexture));
        aff.comboEffect = combo = Go("Combo", null, null, typeof(ControlCombo));
        Get<ControlCombo>(combo).graphicC = Go("Sheet", combo, null, typeof(Renderer), typeof(AnimationCombo));
        // The prefab gets its ControllLifeEffection before any clone is made; Job27 later finds a
        // clone of it above the player.
        aff.lifeEffect = Engine.Prefab("Life");
        aff.lifeEffect.AddComponent<ControllLifeEffection>();
        Go("VirateController", null, null, typeof(VibrateControlInGAme));
    }

    /// <summary>
    /// Builds a player tagged "player" with a sprite-sheet Graphic child, a melee area tagged
    /// "mele", two skill casts and three gunners. It also sets up the DarkShot prefab, the Shot
    /// prefab and an audio object whose clips are named "mele" and "web", which Job28 checks by
    /// name.
    /// </summary>
    static ControlPlayer Player()
    {
        GameObject p = Go("Player", null, "player", typeof(Collider), typeof(ControlPlayer));
        ControlPlayer cp = Get<ControlPlayer>(p);
        Go("Graphic", p, null, typeof(Renderer), typeof(AnimationTexture), typeof(FlipTexture));
        cp.meleWeapon = Go("AreaMele", p, "mele", typeof(Collider), typeof(MeleGetEnemy));
        cp.skillCasts = new[] { Go("Dark", p), Go("Sword", p) };
        cp.gunner = new[] { Go("G0", p), Go("G1", p), Go("G2", p) };
        cp.powerDark = Engine.Prefab("DarkShot");
        // The Rigidbody is needed because Job28 reads the velocity of a DarkShot clone.
        cp.powerDark.AddComponent<Rigidbody>();
        cp.rangerWeapon = Engine.Prefab("Shot");
        cp.speedDark = 300;
        cp.audioG = Go("AudioG", null, null, typeof(AudioSource), typeof(AudioInGame));
        Get<AudioInGame>(cp.audioG).clips = new[] { new AudioClip("mele"), new AudioClip("web") };
        return cp;
    }

    /// <summary>
    /// Every enemy made here is tagged "enemy" and is given its Animator, so tests can read the
    /// triggers it receives. The type string and score come from the caller.
    /// </summary>
    static ControlEnemy Enemy(string type, int score)
    {
        GameObject e = Go(type, null, "enemy", typeof(Collider), typeof(Animator), typeof(ControlEnemy));
        ControlEnemy ce = Get<ControlEnemy>(e);
        ce.typeEnemy = type;
        ce.score = score;
        ce.anim = Get<Animator>(e);
        ce.point = Engine.Prefab("Point");
        return ce;
    }

    [Fact]
    public void Job24_TouchButtonsAndScenes()
    {
        GameObject audio = Go("AudioController", null, null, typeof(AudioSource), typeof(BGAudioController));
        AudioSource click = Get<AudioSource>(audio);
        Get<BGAudioController>(audio).clickAudio = click;
        AudioSource click2 = Get<AudioSource>(Go("Click2", audio, null, typeof(AudioSource)));
        Get<BGAudioController>(audio).click2Audio = click2;
        GameObject vib = Go("Vibrate", null, null, typeof(GUITexture), typeof(ControlVibrate));
        GameObject back = Go("Back", Go("Menu"), null, typeof(GUITexture), typeof(ControlBackTap));
        GameObject panel = Go("IntroPanel", null, null, typeof(ControlIntroTap));
        GameObject intro = Go("Intro", panel, null, typeof(GUITexture), typeof(GetTapIntro));
        GameObject title = Go("Title", null, null, typeof(GUIText), typeof(FontSize));
        Engine.Frame();
        Assert.Equal(Screen.width / 15, Get<GUIText>(title).fontSize);
        Assert.Equal(0.5f, Alpha(vib));
        // With nothing saved, the first touch turns vibration off, saves 0 and shows alpha 0; the
        // -1 default proves the key was written. The second touch saves 1, vibrates once and shows
        // alpha 0.6.
        vib.SendMessage("OnTouchBegan");
        Assert.Equal((0f, 0, 0), (Alpha(vib), PlayerPrefs.GetInt("vibrate", -1), Engine.vibrations));
        vib.SendMessage("OnTouchBegan");
        Assert.Equal((0.6f, 1, 1), (Alpha(vib), PlayerPrefs.GetInt("vibrate"), Engine.vibrations));

        // The back button dims to 0 on touch. After the touch and the b key, the click source is
        // expected to have played three times and OnSetHasChanged to have been sent once. Ending a
        // touch anywhere restores alpha 0.5.
        back.SendMessage("OnTouchBegan");
        Assert.Equal(0f, Alpha(back));
        Engine.Press("b");
        Engine.Frame();
        Assert.Equal((3, 1), (click.plays, Sent("OnSetHasChanged")));
        back.SendMessage("OnTouchEndedAnyWhere");
        Assert.Equal(0.5f, Alpha(back));

        // After 0.1 s the intro button is expected at alpha 0.15 to three decimals. Touching it
        // hides its parent panel.
        Engine.Run(0.1f);
        Assert.Equal(0.15f, Alpha(intro), 3);
        intro.SendMessage("OnTouchBegan");
        Assert.False(panel.activeSelf);

        // Each entry holds a button component, the touch message that triggers it, the level it
        // should load and the alpha it should show afterwards.
        var buttons = new (Type, string, string, float)[] {
            (typeof(BackButtonControl), "OnTouchEnded", "MainScreen", 0.5f), (typeof(GetTouchReplay), "OnTouchBegan", "InMode", 0f),
            (typeof(GetTouchMenu), "OnTouchBegan", "MainScreen", 0f), (typeof(GetTapGameOver), "OnTouchBegan", "InTotal", 0.5f),
            (typeof(ControlRestartButton), "OnTouchBegan", "InMode", 0f) };
        foreach ((Type type, string touch, string level, float alpha) in buttons)
        {
            GameObject button = Go("Button", null, null, typeof(GUITexture), type);
            GUITexture texture = Get<GUITexture>(button);
            // One frame wakes the new button before it is touched.
            Engine.Frame();
            button.SendMessage(touch);
            Assert.Equal((level, alpha), (Application.loadedLevelName, texture.color.a));
            // UnityEngine.Object equality makes a destroyed object compare equal to null, so this
            // expects each button to be gone after its touch.
            Assert.True(button == null);
        }
        // Over all five buttons, click2 is expected to have played once and no error to mention
        // CallClick2Audio.
        Assert.Equal((1, 0), (click2.plays, Sent("CallClick2Audio")));
    }

    [Fact]
    public void Job25_OldScoreScreens()
    {
        // Diamonds and the best score start only in PlayerPrefs, while the distance 4200 is in
        // ES2.
        PlayerPrefs.SetInt("diamonds", 7);
        PlayerPrefs.SetInt("high", 3000);
        ES2.Save(4200, "distance");
        Gm();
        ControlTotalScoreEnd end = Get<ControlTotalScoreEnd>(Go("End", null, null, typeof(ControlTotalScoreEnd)));
        end.current = Go("Current", null, null, typeof(GUIText));
        end.high = Go("High", null, null, typeof(GUIText));
        MedalsController medals = Get<MedalsController>(Go("Medals", null, null, typeof(MedalsController)));
        GameObject[] m = { medals.beginnerMedal = Go("M0"), medals.noviceMedal = Go("M1"), medals.advancedMedal = Go("M2"), medals.expertMedal = Go("M3"), medals.legendMedal = Go("M4") };
        (medals.beginnerDistance, medals.noviceDistance, medals.advancedDistance, medals.expertDistance, medals.legendDistance) = (100, 1000, 4000, 5000, 10000);
        Engine.Frame();
        Assert.Equal((7, "7", "7"), (ES2.Load<int>("diamonds"), Text(scores.scoreText), Text(scores.orbsText)));
        // The distance 4200 beats the PlayerPrefs best of 3000, so it becomes the new high in ES2
        // and shows in both texts.
        Assert.Equal((4200, "4200", "4200"), (ES2.Load<int>("high"), Text(end.current), Text(end.high)));
        Assert.Equal(new[] { true, true, true, false, false }, Array.ConvertAll(m, g => g.activeSelf));

        // Adding 5 shows 7 + 5 = 12 at once, but ES2 keeps 7 until OnHasGameOver saves the total.
        gm.SendMessage("OnAddScores", 5);
        Engine.Frame();
        Assert.Equal(("12", 7), (Text(scores.scoreText), ES2.Load<int>("diamonds")));
        gm.SendMessage("OnHasGameOver");
        Engine.Frame();
        Assert.Equal(12, ES2.Load<int>("diamonds"));
    }

    [Fact]
    public void OldScoreScreens_PreferEasySaveSaveOnceAndKeepUnbeatenBest()
    {
        // ES2 holds 9 and PlayerPrefs holds 2; the final 9 + 3 = 12 shows that the ES2 value is
        // the one read.
        ES2.Save(9, "diamonds");
        PlayerPrefs.SetInt("diamonds", 2);
        ES2.Save(5000, "high");
        ES2.Save(4200, "distance");
        Gm();
        ControlTotalScoreEnd end = Get<ControlTotalScoreEnd>(Go("End", null, null, typeof(ControlTotalScoreEnd)));
        end.current = Go("Current", null, null, typeof(GUIText));
        end.high = Go("High", null, null, typeof(GUIText));
        Engine.Frame();
        // The saved best of 5000 beats the distance of 4200, so it stays both in the text and in
        // ES2.
        Assert.Equal(("4200", "5000", 5000), (Text(end.current), Text(end.high), ES2.Load<int>("high")));
        // Game over comes before the extra 3. The text reaches 12, but the saved diamonds stay 9,
        // so only that earlier save happens.
        gm.SendMessage("OnHasGameOver");
        Engine.Frame();
        gm.SendMessage("OnAddScores", 3);
        Engine.Run(0.1f);
        Assert.Equal(("12", 9), (Text(scores.scoreText), ES2.Load<int>("diamonds")));
    }

    [Fact]
    public void Job26_OldEnemiesAndItems()
    {
        Gm();
        ControlPlayer p = Player();
        // The foot collider, tagged "checkfoot", is the one the jumper's pad and the trap parts
        // react to; pc is the player's body.
        Collider pc = Get<Collider>(p.gameObject), foot = Get<Collider>(Go("Foot", p.gameObject, "checkfoot", typeof(Collider)));
        Collider blade = Get<Collider>(Go("Blade", null, "mele", typeof(Collider), typeof(MeleGetEnemy)));
        // The scores are 10, 100, 20, 30 and 40, and they explain the score texts checked below.
        ControlEnemy air = Enemy("air", 10), bat = Enemy("air", 100), land = Enemy("land", 20), jumper = Enemy("land", 30), trap = Enemy("trap", 40);
        Collider body = Get<Collider>(Go("Body", land.gameObject, "enemy", typeof(Collider), typeof(ControlPhysicEnemy)));
        GameObject sheet = Go("Graphic", jumper.gameObject, null, typeof(Renderer), typeof(EnemyAnimationTexture));
        Collider pad = Get<Collider>(Go("Pad", jumper.gameObject, null, typeof(Collider), typeof(GetFoot)));
        Collider fire = Get<Collider>(Go("AreaFire", trap.gameObject, null, typeof(Collider), typeof(ControlPhysicEnemy)));
        GameObject check = Go("Check", trap.gameObject, null, typeof(Collider), typeof(ControlCheckTrapInLand));
        Get<ControlCheckTrapInLand>(check).type = "left";
        GameObject[] items = { Go("Health", null, null, typeof(Collider), typeof(ControlHeathItem)),
            Go("Ammo", null, null, typeof(Collider), typeof(ItemRangerGetPlayer)), Go("Spin", null, null, typeof(Collider), typeof(ItemRotateGetPlayer)) };
        GameObject orb = Go("Orb", null, null, typeof(Collider), typeof(ControllItemPoint));
        Get<ControllItemPoint>(orb).graphic = Go("Graphic", orb, null, typeof(Renderer), typeof(AnimationItems));
        Collider spikes = Get<Collider>(Go("Spikes", null, null, typeof(Collider), typeof(GetTrap)));
        Engine.Frame();

        Engine.Touch(blade, Get<Collider>(air.gameObject));
        // The bat is hit by two separate "rotate"-tagged objects and is still present until the
        // later run.
        for (int i = 0; i < 2; i++) Engine.Touch(Get<Collider>(Go("Spin", null, "rotate", typeof(Collider))), Get<Collider>(bat.gameObject));
        // The land enemy's body hitting the player is expected to move the enemy to z = -1.5, fire
        // its "die" trigger and leave the player at hp 400.
        Engine.Touch(body, pc);
        Assert.Equal((-1.5f, "die", 400f), (land.transform.position.z, land.anim.triggers[0], p.hp));
        Engine.Touch(foot, pad);
        Assert.Equal(1, Get<EnemyAnimationTexture>(sheet).rowNumber);
        // Touching the fire before passing the check leaves the trap alive after a frame. After
        // the foot touches the check with type "left", the same touch removes the trap by the next
        // frame.
        Engine.Touch(foot, fire);
        Engine.Frame();
        Assert.True(trap);
        Engine.Touch(foot, Get<Collider>(check));
        Engine.Touch(foot, fire);
        foreach (GameObject item in items) Engine.Touch(pc, Get<Collider>(item));
        Engine.Touch(pc, Get<Collider>(orb));
        Engine.Frame();
        Assert.True(trap == null && air == null && Array.TrueForAll(items, i => i == null));
        // After this frame the air enemy and the items are gone and the score reads 11.
        Assert.Equal("11", Text(scores.scoreText));
        Engine.Run(1f);
        Assert.True(land == null && jumper == null && orb == null && bat == null);
        // 161 equals 11 plus the bat, land and jumper scores (100 + 20 + 30).
        Assert.Equal("161", Text(scores.scoreText));
        // Each of the three items, the orb and the jumper's pad is expected to have sent its
        // message once.
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, Array.ConvertAll(new[] { "OnAddHeathFI", "OnGetRangerWeapon", "OnCallSkillRotatePlayer", "OnSetItemPoint", "OnActAudioJump" }, Sent));

        // Spikes are expected to destroy the player by the next frame and send OnGetDestroyMe
        // once.
        Engine.Touch(pc, spikes);
        Engine.Frame();
        Assert.True(p == null);
        Assert.Equal(1, Sent("OnGetDestroyMe"));
    }

    [Fact]
    public void Job27_OldBossAndSkills()
    {
        Gm();
        ControlPlayer p = Player();
        Collider blade = Get<Collider>(Go("Blade", null, "mele", typeof(Collider)));
        GameObject boss = Go("Boss", null, "boss", typeof(Collider), typeof(Animator), typeof(ControllBoss));
        // The boss starts at x = 9 and the dragon at x = 5; the position checks after the 0.8 s
        // run rely on these.
        boss.transform.position = new Vector3(9, 0, 0);
        ControllBoss cb = Get<ControllBoss>(boss);
        cb.anim = Get<Animator>(boss);
        cb.explosion = Engine.Prefab("Explosion");
        cb.explosion.AddComponent<Renderer>();
        cb.explosion.AddComponent<ControlExplosion>();
        AnimationExplosion ae = cb.explosion.AddComponent<AnimationExplosion>();
        cb.bloodE = Go("Blood", boss, null, typeof(ControlBloodBoss));
        cb.skillB = Engine.Prefab("Skill");
        cb.skillB.AddComponent<Collider>();
        ControlSkillBoss sb = cb.skillB.AddComponent<ControlSkillBoss>();
        sb.graphicSkill = Go("Fly", cb.skillB);
        sb.graphicEnd = Go("End", cb.skillB, null, typeof(Renderer), typeof(AnimationSkillBoss));
        Get<AnimationSkillBoss>(sb.graphicEnd).hasEnd = true;
        GameObject dragon = Go("Dragon", null, "SuperPower", typeof(Collider), typeof(ControllSkillDragon));
        dragon.transform.position = new Vector3(5, 0, 0);
        GameObject dmg = Go("Dmg", null, "DarkPower", typeof(MoveOfDmgSkill));
        GameObject wave = Go("Wave", null, "SuperPower", typeof(ControlSkillWave));
        AnimationWaveSkill ws = Get<AnimationWaveSkill>(Go("Sheet", wave, null, typeof(Renderer), typeof(AnimationWaveSkill)));
        // The wave sheet is set to 8 columns and 8 cells.
        ws.colCount = ws.totalCells = 8;
        Engine.Frame();
        Assert.False(cb.bloodE.activeSelf);

        // Two hits, by the blade and by the dragon, are expected to create three explosions and
        // send OnSetCurrentHPB twice. They also show the blood effect, and one explosion sits
        // exactly at the dragon.
        Engine.Touch(blade, Get<Collider>(boss));
        Engine.Touch(Get<Collider>(dragon), Get<Collider>(boss));
        ControlExplosion[] booms = UnityEngine.Object.FindObjectsOfType<ControlExplosion>();
        Assert.Equal((3, 2, true), (booms.Length, Sent("OnSetCurrentHPB"), cb.bloodE.activeSelf));
        Assert.Contains(booms, b => b.transform.position == dragon.transform.position);
        wave.SendMessage("OnDestroySelf");
        // After 0.8 s the explosions, the dragon and the wave are gone, the damage object has
        // moved to x between 12 and 12.4, and the boss is near x = 7.
        Engine.Run(0.8f);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<ControlExplosion>());
        Assert.True(dragon == null && wave == null);
        Assert.InRange(dmg.transform.position.x, 12f, 12.4f);
        Assert.InRange(boss.transform.position.x, 6.95f, 7.05f);

        ControlSkillBoss[] skills = { };
        // Runs the game one second at a time for up to 60 runs and queries again after each run
        // until a boss skill exists. If none appears, skills[0] throws and the test fails.
        for (int i = 0; i < 60 && skills.Length == 0; i++, skills = UnityEngine.Object.FindObjectsOfType<ControlSkillBoss>()) Engine.Run(1f);
        GameObject skill = skills[0].gameObject;
        Assert.True(skill.transform.Find("Fly").gameObject.activeSelf && !skill.transform.Find("End").gameObject.activeSelf);
        // A blade hit switches the skill from its Fly graphic to its End graphic; 0.4 s later the
        // skill is gone.
        Engine.Touch(blade, Get<Collider>(skill));
        Assert.True(skill.transform.Find("End").gameObject.activeSelf);
        Engine.Run(0.4f);
        Assert.True(skill == null);

        // After the "die" trigger the boss lasts under 3.1 s. A life effect then appears one unit
        // above the player, OnAddLifeToPlayer is sent once and the effect is gone a second later.
        boss.SendMessage("OnDestroySelf");
        Assert.Equal("die", cb.anim.triggers[0]);
        Engine.Run(3.1f);
        Assert.True(boss == null);
        ControllLifeEffection life = UnityEngine.Object.FindObjectsOfType<ControllLifeEffection>()[0];
        Assert.Equal(p.transform.position + Vector3.up, life.transform.position);
        Assert.Equal(1, Sent("OnAddLifeToPlayer"));
        Engine.Run(1f);
        Assert.True(life == null);
    }

    [Fact]
    public void Job28_OldPlayerAndControls()
    {
        Gm();
        ControlPlayer p = Player();
        GameObject attack = Go("Attack", gm, null, typeof(GUITexture), typeof(ControlMeleAttack));
        GameObject web = Go("Web", gm, null, typeof(GUITexture), typeof(ControlWebShot));
        Get<ControlWebShot>(web).hasRanger = true;
        GameObject waveButton = Go("Wave", gm, null, typeof(GetTouchWave)), dragonButton = Go("Dragon", gm, null, typeof(GetTouchDragon));
        GameObject graphic = p.transform.Find("Graphic").gameObject;
        AnimationTexture sheet = Get<AnimationTexture>(graphic);
        Engine.Frame();
        Assert.False(p.meleWeapon.activeSelf || p.skillCasts[0].activeSelf || p.skillCasts[1].activeSelf);

        // Touching attack dims the button and switches the sheet to row 3 at 16 fps. The melee
        // area turns on a frame later with the "mele" clip, and by 0.3 s the sheet is back to row
        // 0 at 8 fps with the area off.
        attack.SendMessage("OnTouchBegan");
        Assert.Equal((0f, 3, 16), (Alpha(attack), sheet.rowNumber, sheet.fps));
        Engine.Frame();
        Assert.True(p.meleWeapon.activeSelf);
        Assert.Equal("mele", Get<AudioSource>(p.audioG).clip.name);
        Engine.Run(0.3f);
        Assert.Equal((0, 8, false), (sheet.rowNumber, sheet.fps, p.meleWeapon.activeSelf));
        attack.SendMessage("OnTouchEnded");
        Assert.Equal(1f, Alpha(attack));

        // The s key fires a Shot clone at the player position plus (1, 0.62, 0), sets the sheet to
        // 12 fps and plays "web".
        Engine.Press("s");
        Engine.Run(0.04f);
        GameObject shot = GameObject.Find("Shot(Clone)");
        Assert.Equal((12, p.transform.position + new Vector3(1, 0.62f, 0)), (sheet.fps, shot.transform.position));
        Assert.Equal("web", Get<AudioSource>(p.audioG).clip.name);

        // The three keys and the two touches are expected to send OnCallSpecialSkill four times in
        // all and leave the graphic mirrored, with x scale -1.
        Engine.Press("q");
        Engine.Press("w");
        Engine.Press("f");
        Engine.Frame();
        waveButton.SendMessage("OnTouchBegan");
        dragonButton.SendMessage("OnTouchBegan");
        Assert.Equal((4, -1f), (Sent("OnCallSpecialSkill"), graphic.transform.localScale.x));

        // Argument 1 is expected to show skillCasts[0], and the inactive call hides it. A DarkShot
        // clone then moves at 8.5 along x.
        p.OnSetActiveEffectCast(1);
        Assert.True(p.skillCasts[0].activeSelf);
        p.OnSetInactiveEffectCast();
        Assert.False(p.skillCasts[0].activeSelf);
        Assert.Equal(8.5f, Get<Rigidbody>(GameObject.Find("DarkShot(Clone)")).velocity.x, 3);

        // The p key is expected to place the player at (-5.4, 1.5, -1) and send
        // OnSetGravityCurrent once.
        Engine.Press("p");
        Engine.Frame();
        Assert.Equal(new Vector3(-5.4f, 1.5f, -1f), p.transform.position);
        Assert.Equal(1, Sent("OnSetGravityCurrent"));
    }

    [Fact]
    public void OldControls_SavedModeOneIsAdvanced()
    {
        // A saved GameMode of 1 makes the melee attack use advanced mode and send
        // OnSetMeleeAttack, not OnSetRangerWeaponAfterFire.
        PlayerPrefs.SetInt("GameMode", 1);
        Gm();
        ControlPlayer p = Player();
        GameObject attack = Go("Attack", gm, null, typeof(GUITexture), typeof(ControlMeleAttack));
        Engine.Frame();
        attack.SendMessage("OnTouchBegan");
        Assert.True(Get<AnimationTexture>(p.transform.Find("Graphic").gameObject).isAdvancedMode);
        Assert.Equal((1, 0), (Sent("OnSetMeleeAttack"), Sent("OnSetRangerWeaponAfterFire")));
    }

    [Fact]
    public void OldPlayer_WithoutControlRefusesMeleeAndDiesOnFifthHit()
    {
        Gm();
        ControlPlayer p = Player();
        GameObject attack = Go("Attack", gm, null, typeof(GUITexture), typeof(ControlMeleAttack));
        Engine.Frame();
        // With control off, the attack touch changes neither the sheet row nor the melee area.
        p.OnSetActiveController(false);
        attack.SendMessage("OnTouchBegan");
        Engine.Run(0.1f);
        Assert.Equal(0, Get<AnimationTexture>(p.transform.Find("Graphic").gameObject).rowNumber);
        Assert.False(p.meleWeapon.activeSelf);
        // Four hits leave hp at 100 and the fifth destroys the player. This fits Job26's 400 after
        // one hit: 500 − 4 × 100 = 100.
        for (int i = 0; i < 4; i++) p.OnGetEnemy();
        Engine.Frame();
        Assert.Equal(100f, p.hp);
        p.OnGetEnemy();
        Engine.Frame();
        Assert.True(p == null);
    }

    [Fact]
    public void Job29_ComboAndHurt()
    {
        PlayerPrefs.SetInt("vibrate", 1);
        Gm();
        GameObject cam = Go("Camera", null, null, typeof(ShakeCamera));
        AnimationCombo sheet = Get<AnimationCombo>(combo.transform.Find("Sheet").gameObject);
        Engine.Frame();
        Assert.False(combo.activeSelf);
        // One c press is not enough to show the combo; the second shows it at column 0. Three more
        // OnSetCombo messages move it to column 1, whose texture offset is at least 0.25.
        Engine.Press("c");
        Engine.Frame();
        Assert.False(combo.activeSelf);
        Engine.Press("c");
        Engine.Frame();
        Assert.Equal((true, 0), (combo.activeSelf, sheet.colNumber));
        for (int i = 0; i < 3; i++) gm.SendMessage("OnSetCombo");
        Engine.Frame();
        Assert.Equal(1, sheet.colNumber);
        Assert.True(Offset(sheet.gameObject).x >= 0.25f);
        Engine.Run(1.4f);
        Assert.False(combo.activeSelf);

        // With vibration saved as on, a hurt is expected to vibrate once at once and send
        // CallAudioHurt once. The overlay then rises from 0.05 to at least 0.45 by 0.3 s and fades
        // within the next 0.5 s.
        gm.SendMessage("OnHurtPlayer");
        Assert.Equal((1, 1), (Engine.vibrations, Sent("CallAudioHurt")));
        Engine.Frame();
        Assert.Equal(0.05f, Alpha(aff.hurtPlayer), 3);
        Engine.Run(0.3f);
        float peak = Alpha(aff.hurtPlayer);
        Assert.True(peak >= 0.45f);
        Engine.Run(0.5f);
        Assert.InRange(Alpha(aff.hurtPlayer), 0.01f, peak - 0.1f);

        // The shake is expected to send INeedAudioSk once and keep vibrating and moving the camera
        // for over a second. By 2.1 s it has stopped: no new vibrations in the next 0.5 s and the
        // camera back at zero.
        cam.SendMessage("OnSetShake");
        Assert.Equal(1, Sent("INeedAudioSk"));
        Engine.Run(1f);
        Assert.True(Engine.vibrations > 40 && cam.transform.localPosition != Vector3.zero);
        Engine.Run(1.1f);
        int shaken = Engine.vibrations;
        Engine.Run(0.5f);
        Assert.Equal((shaken, Vector3.zero), (Engine.vibrations, cam.transform.localPosition));
    }

    [Fact]
    public void ComboWindow_ClosesAfterSevenTenthsUnlessAHitPushesIt()
    {
        Gm();
        Engine.Frame();
        gm.SendMessage("OnSetCombo");
        gm.SendMessage("OnSetCombo");
        // Two hits open the window. It is still open at 0.68 s and closed by 0.74 s, while a hit
        // at 0.5 s keeps it open at 1.0 s.
        Engine.Run(0.68f);
        Assert.True(combo.activeSelf);
        Engine.Run(0.06f);
        Assert.False(combo.activeSelf);
        gm.SendMessage("OnSetCombo");
        gm.SendMessage("OnSetCombo");
        Engine.Run(0.5f);
        gm.SendMessage("OnSetCombo");
        Engine.Run(0.5f);
        Assert.True(combo.activeSelf);
    }

    [Fact]
    public void Job30_SpriteSheetAnimation()
    {
        Gm();
        GameObject hero = Go("Hero");
        Go("AreaMele", hero).SetActive(false);
        GameObject heroSheet = Go("Graphic", hero, null, typeof(Renderer), typeof(AnimationTexture));
        GameObject bat = Go("Bat", null, null, typeof(Renderer), typeof(EnemyAnimationTexture));
        GameObject blood = Go("Blood", null, null, typeof(ControlBloodBoss));
        GameObject bloodSheet = Go("Sheet", blood, null, typeof(Renderer), typeof(AnimationBlood));
        Get<AnimationBlood>(bloodSheet).hasAutoEnd = true;
        GameObject row = Go("Row", null, null, typeof(ControlPositionItems));
        GameObject orb = Go("Orb", row, null, typeof(Collider), typeof(ControllItemPoint));
        GameObject orbSheet = Go("Graphic", orb, null, typeof(Renderer), typeof(AnimationItems));
        Get<AnimationItems>(orbSheet).useParent = true;
        Get<ControllItemPoint>(orb).graphic = orbSheet;
        Engine.Frame();
        // A scale of 0.125 × 0.25 means 8 columns and 4 rows, and offset y 0.75 is the top row.
        // The bat's scale of 0.25 wide means 4 columns.
        Assert.Equal((new Vector2(0, 0.75f), new Vector2(0.125f, 0.25f)), (Offset(heroSheet), Get<Renderer>(heroSheet).material.mainTextureScale));
        Assert.Equal((new Vector2(0, 0.75f), new Vector2(0.25f, 0.25f)), (Offset(bat), Get<Renderer>(bat).material.mainTextureScale));
        // After 0.14 s each sheet has moved one column: the hero by 0.125 and the bat by 0.25.
        Engine.Run(0.14f);
        Assert.Equal((new Vector2(0.125f, 0.75f), new Vector2(0.25f, 0.75f)), (Offset(heroSheet), Offset(bat)));
        Assert.Equal(new Vector2(0.25f, 0.75f), Offset(bloodSheet));
        // Setting column number 1 moves the bat's offset to x = 0.5 by the next frame.
        bat.SendMessage("OnSetColNumber", 1);
        Engine.Frame();
        Assert.Equal(new Vector2(0.5f, 0.75f), Offset(bat));
        // With auto-end on, the blood sheet hides its parent within the next 0.2 s.
        Engine.Run(0.2f);
        Assert.False(blood.activeSelf);

        // The row passes z = 2 to its orb. A rotate touch then switches the orb sheet to the row
        // at y = 0.5 at 3 fps, and the orb is gone within a second while the row stays.
        row.SendMessage("OnSetPosInRoad", 2f);
        Assert.Equal(2f, orb.transform.position.z);
        Engine.Touch(Get<Collider>(Go("Spin", null, "rotate", typeof(Collider))), Get<Collider>(orb));
        Engine.Frame();
        Assert.Equal((new Vector2(0, 0.5f), 3), (Offset(orbSheet), Get<AnimationItems>(orbSheet).fps));
        Engine.Run(1f);
        Assert.True(orb == null && row);
    }

    [Fact]
    public void Explosion_EndsOnlyOnRowZero()
    {
        GameObject[] booms = new GameObject[2];
        for (int i = 0; i < 2; i++)
            booms[i] = Go("Boom", null, null, typeof(Renderer), typeof(AnimationExplosion), typeof(ControlExplosion));
        Engine.Frame();
        // Only the first explosion stays on row 0, and only it is removed within 2 s. The second
        // stays with offset y 0.5, the same y that Job30 shows one row below the top row at 0.75.
        booms[1].SendMessage("OnSetRowNumber", 1);
        Engine.Run(2f);
        Assert.True(booms[0] == null && booms[1]);
        Assert.Equal(0.5f, Offset(booms[1]).y);
    }
}
