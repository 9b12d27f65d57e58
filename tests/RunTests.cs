/*
 * Runs the InGame2 run scene and checks what it shows and saves after scripted input. Each test
 * sets saved values with ObscuredPrefs, then calls StartRun and drives time with Engine.Frame,
 * Engine.Run and Engine.Touch. It then calls the scene's game, time controller, camera, spawner
 * and pools directly. Finally it asserts on UI text, physics, clock scales, pool contents and the
 * prefs written back. The static helpers fetch objects by name or component each time they are
 * called, so a respawned player is picked up without caching.
 */
using System.Linq;
using Chronos;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The run (InGame2): jobs 1 to 18, each through the scene the example builds.</summary>
public class RunTests : GameTest
{
    /// <summary>
    /// Matches the exact object name, so instantiated copies must be looked up with the "(Clone)"
    /// suffix Unity appends. Each call walks every Transform found in the scene.
    /// </summary>
    static int Count(string name) { return Object.FindObjectsOfType<Transform>().Count(t => t.name == name); }
    /// <summary>
    /// GameObject.Find returns null when no active object has the name. A following .transform call
    /// then throws instead of failing an assertion.
    /// </summary>
    static GameObject First(string name) { return GameObject.Find(name); }
    /// <summary>
    /// Reads localTimeScale on the named Chronos global clock. That is the scale set on that clock
    /// itself, not the effective scale it inherits from parent clocks.
    /// </summary>
    static float Scale(string clock) { return Timekeeper.instance.Clock(clock).localTimeScale; }
    static Collider2D Body(GameObject go) { return go.GetComponent<Collider2D>(); }
    static ArachnoController Player(InGame2Scene s) { return s.player.GetComponent<ArachnoController>(); }
    /// <summary>
    /// Looks up the child named "GraphicSprite" on every call, so the animator belongs to whichever
    /// player object the scene currently holds.
    /// </summary>
    static Animator PlayerAnimator(InGame2Scene s) { return s.player.transform.Find("GraphicSprite").GetComponent<Animator>(); }
    /// <summary>
    /// Tests compare this counter to exact numbers, so one extra play of the same source makes them
    /// fail.
    /// </summary>
    static int Plays(GameObject sound) { return sound.GetComponent<AudioSource>().plays; }

    static GameObject Spawn(GameObject prefab, float x, float y)
    {
        // The cast is needed because this Instantiate overload returns Object. The copy is placed
        // at z 0 with no rotation.
        return (GameObject)Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
    }

    [Fact]
    public void Job01_StartARun()
    {
        // These prefs are written before StartRun because the run reads its starting life, summon
        // and blast counts from them. Ammo is not set here, and the run is expected to show 10.
        ObscuredPrefs.SetInt("life", 2);
        ObscuredPrefs.SetInt("summon", 3);
        ObscuredPrefs.SetInt("blast", 0);
        // Mode 1 with suit 1 is expected to spawn ArachnoVenom at x -5.4. It should also show the
        // venom button and the SummonVenom sprite on the summon panel.
        InGame2Scene s = StartRun(mode: 1, suit: 1);

        Assert.Equal("ArachnoVenom(Clone)", s.player.name);
        Assert.Equal(new Vector3(-5.4f, 0, 0), s.player.transform.position);
        Assert.Equal(new[] { "2", "10", "3", "0" }, new[] { s.life.text, s.ammo.text, s.summon.text, s.blast.text });
        Assert.Equal("SummonVenom", s.summonPanel.transform.Find("Image").GetComponent<Image>().sprite.name);
        Assert.True(s.venomButton.activeSelf);
        Assert.False(s.pausePanel.activeSelf);
        Assert.False(s.game.blastUI.activeSelf);
        // 500 is the maximum health with no saved best score. Compare the 625 asserted when the
        // best is 5000.
        Assert.Equal(500, s.healthBar.valueMax);
        NoErrors();
    }

    [Fact]
    public void SavedZeroAmmoIsKeptAndModeZeroHidesTheVenomButton()
    {
        // A saved 0 must survive start-up rather than be replaced by the 10 that Job01 sees when
        // no ammo is saved.
        ObscuredPrefs.SetInt("ammo", 0);
        InGame2Scene s = StartRun(mode: 0);
        Assert.Equal("0", s.ammo.text);
        Assert.False(s.venomButton.activeSelf);
        // In mode 0 the venom button stays hidden even after ammo rises from 0 to 5.
        s.game.OnGetAmmo(5);
        Engine.Frame();
        Assert.False(s.venomButton.activeSelf);
    }

    [Fact]
    public void Job02_SpawningOnTheRunClock()
    {
        InGame2Scene s = StartRun();
        // After 0.75 s exactly one enemy is active across all enemy pools. By 9.55 s in total,
        // exactly one pickup of the three kinds exists.
        Engine.Run(0.75f);
        Assert.Equal(1, s.enemyPools.Sum(p => p.pooledObjects.Count(e => e.activeSelf)));
        Engine.Run(8.8f);
        int items = Count("AmmoItem(Clone)") + Count("HealthItem(Clone)") + Count("SpinItem(Clone)");
        Assert.Equal(1, items);

        // Twenty calls are made so every road pool is expected to have handed out at least one
        // road. A new road lands at x 13.75 to 15 and y -1.75 to -0.25.
        for (int i = 0; i < 20; i++) s.game.SpawnNewRoad();
        Assert.All(s.game.roadPool, p => Assert.Contains(p.pooledObjects, r => r.activeSelf));
        GameObject road = s.game.roadPool.SelectMany(p => p.pooledObjects).First(r => r.activeSelf);
        Assert.InRange(road.transform.position.x, 13.75f, 15f);
        Assert.InRange(road.transform.position.y, -1.75f, -0.25f);
        // Forty calls give each diamond group a chance to appear. The assertion requires a clone
        // of every group.
        for (int i = 0; i < 40; i++) s.game.SpawnItems();
        Assert.All(s.diamondGroups, g => Assert.NotEqual(0, Count(g.name + "(Clone)")));

        // SpeedUpTheGame sets the world timeline to 1.5. After StopAll, the active enemy count
        // taken before a 3 s run must not change, so spawning waits on the stopped clocks.
        s.game.SpeedUpTheGame();
        Assert.Equal(1.5f, s.game.time.timeScale);
        s.timeController.StopAll();
        int before = s.enemyPools.Sum(p => p.pooledObjects.Count(e => e.activeSelf));
        Engine.Run(3f);
        Assert.Equal(before, s.enemyPools.Sum(p => p.pooledObjects.Count(e => e.activeSelf)));
        NoErrors();
    }

    [Fact]
    public void DiamondGroupsGoAfterFourSeconds()
    {
        InGame2Scene s = StartRun();
        // A fixed seed makes the spawn sequence repeat. The loop is still bounded at 20 calls so
        // it cannot run forever if no DiamondLine appears.
        Random.InitState(3);
        for (int i = 0; i < 20 && Count("DiamondLine(Clone)") == 0; i++) s.game.SpawnItems();
        Assert.Equal(1, Count("DiamondLine(Clone)"));
        // The group must still exist at 3.9 s and be gone by 4.1 s, which puts its lifetime
        // between the two.
        Engine.Run(3.9f);
        Assert.Equal(1, Count("DiamondLine(Clone)"));
        Engine.Run(0.2f);
        Assert.Equal(0, Count("DiamondLine(Clone)"));
    }

    [Fact]
    public void Job03_PlayerMovement()
    {
        InGame2Scene s = StartRun();
        Assert.True(PlayerAnimator(s).GetBool("Ground"));
        Assert.True(s.game.isPlayerGrounded);

        // A ground jump through the Jump input sets the upward velocity to 14. Checks use 3
        // decimal places.
        Engine.Press("Jump");
        Engine.Frame();
        Engine.Release("Jump");
        Rigidbody2D body = s.player.GetComponent<Rigidbody2D>();
        Assert.Equal(14f, body.velocity.y, 3);

        // Moving the player to y 3 makes it airborne. After 0.3 s the animator reports Ground
        // false and vSpeed 14. A call to OnPlayerJump in the air then takes the velocity from 14
        // to 28.
        s.player.transform.position = new Vector3(-5.4f, 3, 0);
        Engine.Run(0.3f);
        Assert.False(PlayerAnimator(s).GetBool("Ground"));
        Assert.Equal(14f, PlayerAnimator(s).GetFloat("vSpeed"), 3);
        s.game.OnPlayerJump();
        Assert.Equal(28f, body.velocity.y, 3);
        Assert.False(s.game.isPlayerGrounded);
    }

    [Fact]
    public void OnlyOneAirJumpUntilLanding()
    {
        InGame2Scene s = StartRun();
        Rigidbody2D body = s.player.GetComponent<Rigidbody2D>();
        s.player.transform.position = new Vector3(-5.4f, 3, 0);
        Engine.Frame();
        // The first air jump takes the velocity to 14. The second call in the same frame is
        // refused and the value stays 14.
        s.game.OnPlayerJump();
        s.game.OnPlayerJump();
        Assert.Equal(14f, body.velocity.y, 3);
        Engine.Run(0.3f);
        // Once the air jump is used, neither a direct call nor a Jump press changes the velocity
        // while still in the air.
        s.game.OnPlayerJump();
        Engine.Press("Jump");
        Engine.Frame();
        Assert.Equal(14f, body.velocity.y, 3);

        // Landing at y 0 for 0.3 s makes jumping possible again, and the next call is expected to
        // reach 28.
        s.player.transform.position = new Vector3(-5.4f, 0, 0);
        Engine.Run(0.3f);
        s.game.OnPlayerJump();
        Assert.Equal(28f, body.velocity.y, 3);
    }

    [Fact]
    public void Job04_PlayerAttacks()
    {
        InGame2Scene s = StartRun(mode: 1);
        ArachnoController player = Player(s);
        // Hit only acts after the hit button is held, as the mode 0 test below shows. The melee
        // weapon stays active until the animator sends MeleeAnimationFinished.
        s.game.OnPlayerHoldHitButton();
        s.game.OnPlayerHit();
        Assert.True(player.meleeWeapon.activeSelf);
        Assert.Contains("Hit", PlayerAnimator(s).triggers);
        PlayerAnimator(s).SendMessage("MeleeAnimationFinished");
        Assert.False(player.meleeWeapon.activeSelf);

        // The shot appears one unit ahead of the player (x -5.4 + 1 = -4.4) and 0.5 up, moving
        // right at 8. Ammo drops from 10 to 9 in both the text and ammoValue.
        s.game.OnPlayerShoot();
        GameObject shot = s.rangePool.pooledObjects.Single(o => o.activeSelf);
        Assert.Equal(new Vector3(-4.4f, 0.5f, 0), shot.transform.position);
        Assert.Equal(8f, shot.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.Equal("9", s.ammo.text);
        Assert.Equal(9, (int)s.game.ammoValue);

        // Holding for 2.1 s plays the sound at playerAudio index 6 once. Releasing then fires a
        // single Bubble and sends the charge image the Letgo trigger.
        s.game.OnPlayerHoldHitButton();
        Engine.Run(2.1f);
        Assert.Equal(1, Plays(s.audio.playerAudio[6]));
        s.game.OnPlayerReleaseHitButton();
        Assert.Equal(1, Count("Bubble(Clone)"));
        Assert.Contains("Letgo", player.chargeImage.GetComponent<Animator>().triggers);

        // A 5.1 s hold brings that sound's play count from 1 to 3. On release it fires a Slash
        // moving right at 10, which is gone after 3.1 s.
        s.game.OnPlayerHoldHitButton();
        Engine.Run(5.1f);
        Assert.Equal(3, Plays(s.audio.playerAudio[6]));
        s.game.OnPlayerReleaseHitButton();
        Assert.Equal(1, Count("Slash(Clone)"));
        Assert.Equal(10f, First("Slash(Clone)").GetComponent<Rigidbody2D>().velocity.x, 2);
        Engine.Run(3.1f);
        Assert.Equal(0, Count("Slash(Clone)"));
        NoErrors();
    }

    [Fact]
    public void HitNeedsAHoldAndModeZeroSpendsAmmoBeforeMelee()
    {
        // One saved ammo in mode 0 lets the test see a hit spend ammo first. Once ammo is gone,
        // the same hit falls back to melee.
        ObscuredPrefs.SetInt("ammo", 1);
        InGame2Scene s = StartRun(mode: 0);
        ArachnoController player = Player(s);
        Engine.Run(0.6f);
        // Without a preceding hold, Hit neither spends ammo nor swings.
        s.game.OnPlayerHit();
        Assert.Equal("1", s.ammo.text);
        Assert.False(player.meleeWeapon.activeSelf);

        // With ammo left, the first hit after a hold spends it (1 to 0) and does not swing. A hit
        // 0.4 s later, with no ammo, activates the melee weapon.
        s.game.OnPlayerHoldHitButton();
        s.game.OnPlayerHit();
        Assert.Equal("0", s.ammo.text);
        Assert.False(player.meleeWeapon.activeSelf);
        Engine.Run(0.4f);
        s.game.OnPlayerHit();
        Assert.True(player.meleeWeapon.activeSelf);

        Engine.Run(1f);
        // A 1 s hold is below the 2.1 s that produced a Bubble, so releasing it fires neither a
        // Bubble nor a Slash.
        s.game.OnPlayerHoldHitButton();
        Engine.Run(1f);
        s.game.OnPlayerReleaseHitButton();
        Assert.Equal(0, Count("Bubble(Clone)") + Count("Slash(Clone)"));
    }

    [Fact]
    public void ShootNeedsAmmoAndTheCooldown()
    {
        ObscuredPrefs.SetInt("ammo", 2);
        InGame2Scene s = StartRun(mode: 1);
        // Two shots in the same instant spend only one ammo, so a cooldown blocks the second. A
        // shot 0.6 s later is accepted and takes ammo to 0. The next attempt finds no ammo,
        // leaving 2 active shots.
        s.game.OnPlayerShoot();
        s.game.OnPlayerShoot();
        Assert.Equal("1", s.ammo.text);
        Engine.Run(0.6f);
        s.game.OnPlayerShoot();
        Engine.Run(0.6f);
        s.game.OnPlayerShoot();
        Assert.Equal("0", s.ammo.text);
        Assert.Equal(2, s.rangePool.pooledObjects.Count(o => o.activeSelf));
        Assert.False(s.venomButton.activeSelf);
    }

    [Fact]
    public void Job05_PlayerDamage()
    {
        InGame2Scene s = StartRun();
        GameObject first = s.player;
        // 100 damage takes the bar from 500 to 400 and triggers "hurt" on the hurt panel. A health
        // item touched right after brings it back to 500.
        Player(s).OnPlayerGotHit(100);
        Assert.Equal(400, s.healthBar.valueCurrent);
        Assert.Contains("hurt", s.hurtPanel.GetComponent<Animator>().triggers);

        GameObject health = Spawn(s.items[1], -5.4f, 0);
        Engine.Touch(Body(health), Body(s.player));
        Assert.Equal(500, s.healthBar.valueCurrent);

        // Damage above the current health clamps the bar at 0 and sets life to "0". One frame
        // later the old player is destroyed and a new one starts at 500. Unity's destroyed-object
        // check makes Assert.False(first) pass.
        Player(s).OnPlayerGotHit(600);
        Assert.Equal(0, s.healthBar.valueCurrent);
        Assert.Equal("0", s.life.text);
        Engine.Frame();
        Assert.False(first);
        Assert.NotNull(s.player);
        Assert.Equal(500, s.healthBar.valueCurrent);
        NoErrors();
    }

    [Fact]
    public void BestOver5000BoostsHealthAndADestroyTriggerKills()
    {
        // A best of 5000 raises maximum health by a quarter: 500 * 1.25 = 625.
        ObscuredPrefs.SetInt("high", 5000);
        InGame2Scene s = StartRun();
        Assert.Equal(625, s.healthBar.valueMax);

        GameObject first = s.player;
        // Any collider tagged Destroy kills the player on contact, with no damage value involved.
        // The player is then respawned after one frame, as with lethal damage.
        GameObject pit = new GameObject("Pit") { tag = "Destroy" };
        Engine.Touch(pit.AddComponent<BoxCollider2D>(), Body(s.player));
        Engine.Frame();
        Assert.False(first);
        Assert.Equal("0", s.life.text);
        Assert.NotNull(s.player);
    }

    [Fact]
    public void Job06_GameOverAndRevive()
    {
        // With no lives left, lethal damage ends the game instead of respawning. The run then
        // writes life 1 and zeros ammo, summon and blast. It also saves the shown score as the
        // best.
        ObscuredPrefs.SetInt("life", 0);
        ObscuredPrefs.SetInt("summon", 2);
        InGame2Scene s = StartRun();
        Engine.Run(2f);
        Player(s).OnPlayerGotHit(1000);
        Engine.Frame();
        Assert.True(s.cameraController.gameEnded);
        Assert.Equal(1, ObscuredPrefs.GetInt("life"));
        Assert.Equal(new[] { 0, 0, 0 }, new[] { ObscuredPrefs.GetInt("ammo"), ObscuredPrefs.GetInt("summon"), ObscuredPrefs.GetInt("blast") });
        Assert.Equal(int.Parse(s.scoreText.text), ObscuredPrefs.GetInt("high"));
        Assert.Equal(s.game.pausedMixer, s.mixer.current);
        // The game over panel is still hidden at 2.9 s and shown by 3.05 s. By then the player
        // object is gone.
        Engine.Run(0.9f);
        Assert.False(s.gameOverPanel.activeSelf);
        Engine.Run(0.15f);
        Assert.True(s.gameOverPanel.activeSelf);
        Assert.Null(s.player);

        // A revive restores the player, the Root clock at 1 and the unpaused mixer, and clears
        // gameEnded. Life stays "0". The score then advances again, and enemies reappear within 2
        // s.
        s.ads.ShowReviveVideoAds();
        Assert.False(s.gameOverPanel.activeSelf);
        Assert.NotNull(s.player);
        Assert.False(s.cameraController.gameEnded);
        Assert.Equal(1f, Scale("Root"));
        Assert.Equal(s.game.unpausedMixer, s.mixer.current);
        Assert.Equal("0", s.life.text);
        string score = s.scoreText.text;
        Engine.Run(1f);
        Assert.NotEqual(score, s.scoreText.text);
        Engine.Run(2f);
        Assert.Contains(s.enemyPools, p => p.pooledObjects.Any(e => e.activeSelf));
        NoErrors();
    }

    [Fact]
    public void Job07_SummonSkill()
    {
        InGame2Scene s = StartRun();
        // The summon skill spends a charge and slows Root to 0.2. By 0.82 s the summon panel has
        // had "slideIn".
        s.game.OnSummonSkill();
        Assert.Equal("0", s.summon.text);
        Assert.Equal(0.2f, Scale("Root"));
        Engine.Run(0.82f);
        Assert.Contains("slideIn", s.summonPanel.GetComponent<Animator>().triggers);
        // The summon appears between 3.22 s and 3.32 s at (-8, 1, 0) with four BlackFireballs, and
        // Root is back at 1. Half a second later a fireball has moved right of x -6 and below y 4.
        Engine.Run(2.4f);
        Assert.Equal(0, Count("Summon(Clone)"));
        Engine.Run(0.1f);
        Assert.Equal(new Vector3(-8, 1, 0), First("Summon(Clone)").transform.position);
        Assert.Equal(4, Count("BlackFireball(Clone)"));
        Assert.Equal(1f, Scale("Root"));
        Assert.Equal(1, Plays(s.audio.playerAudio[3]));
        Engine.Run(0.5f);
        Vector3 fireball = First("BlackFireball(Clone)").transform.position;
        Assert.True(fireball.x > -6 && fireball.y < 4);
        NoErrors();
    }

    [Fact]
    public void SkillsAreRefusedWithoutChargeDuringAnotherOrInTheAir()
    {
        // With zero summon charges the skill is refused: Root stays at 1 and the summon UI stays
        // hidden.
        ObscuredPrefs.SetInt("summon", 0);
        InGame2Scene s = StartRun();
        s.game.OnSummonSkill();
        Assert.Equal(1f, Scale("Root"));
        Assert.False(s.game.summonUI.activeSelf);

        // In the air, the blast skill is refused and its count stays "1".
        s.player.transform.position = new Vector3(-5.4f, 3, 0);
        Engine.Frame();
        s.game.OnBlastSkill();
        Assert.Equal("1", s.blast.text);

        s.player.transform.position = new Vector3(-5.4f, 0, 0);
        Engine.Frame();
        // The blast is started first, so the summon request in the same moment is refused. The
        // result is blast "0" and summon "1".
        s.game.AddSummonValue(1);
        s.game.OnBlastSkill();
        s.game.OnSummonSkill();
        Assert.Equal(new[] { "0", "1" }, new[] { s.blast.text, s.summon.text });
    }

    [Fact]
    public void Job08_BlastSkill()
    {
        InGame2Scene s = StartRun();
        Rigidbody2D body = s.player.GetComponent<Rigidbody2D>();
        // The blast slows the World and Player clocks to 0.2 but not Root. It also makes the body
        // kinematic until the blast fires.
        s.game.OnBlastSkill();
        Assert.Equal("0", s.blast.text);
        Assert.Equal(new[] { 0.2f, 0.2f, 1f }, new[] { Scale("World"), Scale("Player"), Scale("Root") });
        Assert.True(body.isKinematic);
        // By 0.82 s the Player clock is back at 1 and one SpikyAura exists.
        Engine.Run(0.82f);
        Assert.Equal(1f, Scale("Player"));
        Assert.Equal(1, Count("SpikyAura(Clone)"));
        // By 3.62 s the animator has received PowerUp, Blast and BlastDone in that order. The
        // blast appears at (-4.4, 0.8, 0), and World and physics are restored.
        Engine.Run(2.8f);
        Assert.Equal(new[] { "PowerUp", "Blast", "BlastDone" }, PlayerAnimator(s).triggers.Where(t => t.StartsWith("PowerUp") || t.StartsWith("Blast")));
        GameObject blast = First("BlastSkill(Clone)");
        Assert.Equal(new Vector3(-4.4f, 0.8f, 0), blast.transform.position);
        Assert.Equal(1f, Scale("World"));
        Assert.False(body.isKinematic);
        Assert.Equal(1, Plays(s.audio.playerAudio[4]));

        // The Beam child's OnBlastFinished message removes the whole blast object by the next
        // frame.
        blast.transform.Find("Beam").SendMessage("OnBlastFinished");
        Engine.Frame();
        Assert.False(blast);
        NoErrors();
    }

    [Fact]
    public void Job09_SpinSkill()
    {
        InGame2Scene s = StartRun();
        // items index 3 is the spin pickup. Touching it hides the player sprite (alpha 0), turns
        // gravity off, spawns SpinningSkill and lifts the player to y 1.5.
        GameObject item = Spawn(s.items[3], -5.4f, 0);
        Engine.Touch(Body(item), Body(s.player));
        Engine.Frame();
        Assert.False(item);
        Assert.True(s.game.isSpinning);
        Assert.Equal(0f, s.player.transform.Find("GraphicSprite").GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(0f, s.player.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Equal(1, Count("SpinningSkill(Clone)"));
        Assert.Equal(new Vector3(-5.4f, 1.5f, 0), s.player.transform.position);

        // Passing false ends the spin: the sprite and gravity come back and three Bubbles are
        // released.
        s.game.OnSpinningHasStarted(false);
        Engine.Frame();
        Assert.False(s.game.isSpinning);
        Assert.Equal(1f, s.player.transform.Find("GraphicSprite").GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(1f, s.player.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Equal(3, Count("Bubble(Clone)"));
        NoErrors();
    }

    [Fact]
    public void Job10_InputGatingAndPause()
    {
        InGame2Scene s = StartRun(mode: 1);
        // Pausing sets Root to 0 and shows the pause panel with the paused mixer. For the next 2 s
        // the score is unchanged and no enemy activates. A second call undoes all of it.
        s.game.OnPauseButton();
        Assert.Equal(0f, Scale("Root"));
        Assert.True(s.pausePanel.activeSelf);
        Assert.Equal(s.game.pausedMixer, s.mixer.current);
        string score = s.scoreText.text;
        Engine.Run(2f);
        Assert.Equal(score, s.scoreText.text);
        Assert.DoesNotContain(s.enemyPools, p => p.pooledObjects.Any(e => e.activeSelf));
        s.game.OnPauseButton();
        Assert.Equal(1f, Scale("Root"));
        Assert.False(s.pausePanel.activeSelf);
        Assert.Equal(s.game.unpausedMixer, s.mixer.current);

        // Right after unpausing, none of these inputs is expected to take effect: ammo stays 10,
        // no swing, no upward velocity.
        s.game.OnSummonSkill();
        s.game.OnPlayerShoot();
        s.game.OnPlayerHoldHitButton();
        s.game.OnPlayerHit();
        s.game.OnPlayerJump();
        Assert.Equal("10", s.ammo.text);
        Assert.False(Player(s).meleeWeapon.activeSelf);
        Assert.Equal(0f, s.player.GetComponent<Rigidbody2D>().velocity.y);

        // Each button loads a scene that is current after one frame. A fresh StartRun is used for
        // each, since the load replaces the run.
        s.game.OnRetryButton();
        Engine.Frame();
        Assert.Equal("InMode", Application.loadedLevelName);
        StartRun().game.OnMenuButton();
        Engine.Frame();
        Assert.Equal("Menu1", Application.loadedLevelName);
        StartRun().game.OnContinueBtn();
        Engine.Frame();
        Assert.Equal("InTotal", Application.loadedLevelName);
    }

    [Fact]
    public void Job11_DiamondsAndScore()
    {
        // Zero lives make the lethal hit at the end a game over, so the best score and diamonds
        // get saved.
        ObscuredPrefs.SetInt("life", 0);
        InGame2Scene s = StartRun();
        // The red diamond prefab is taken from the air enemy. After 0.4 s it has drifted into x
        // -5.5 to -2.
        GameObject red = Spawn(s.enemyPools[1].pooledObject.GetComponent<EnemyAirController>().redDiamond, 0, 0);
        Engine.Run(0.4f);
        Assert.InRange(red.transform.position.x, -5.5f, -2f);
        Engine.Touch(Body(red), Body(s.player));
        Engine.Frame();
        Assert.Contains("Done", red.GetComponent<Animator>().triggers);
        Assert.Equal(1, Plays(s.audio.itemAudio[0]));
        red.SendMessage("DestroyThis");

        GameObject line = Spawn(s.diamondGroups[0], 3, 0);
        GameObject blue = Spawn(s.items[2], 3, 0);
        Engine.Run(1f);
        // The expected x is written as 3 - 0.1 * 50 = -2 for the line's first child after one
        // second.
        Assert.Equal(3 - 0.1f * 50, line.transform.GetChild(0).position.x, 3);
        Engine.Touch(Body(blue), Body(s.player));
        Engine.Frame();
        Assert.Equal(1, Plays(s.audio.itemAudio[1]));
        // Together, the red and blue pickups bring the diamond count to 6. The red one, told to
        // DestroyThis, is gone a frame later.
        Assert.Equal("6", s.diamondsText.text);
        Engine.Frame();
        Assert.False(red);

        // The score here is 19. At game over the saved best becomes 19 and the saved diamonds go
        // from 10 to 10 + 6 = 16.
        Assert.Equal(19, int.Parse(s.scoreText.text));
        ObscuredPrefs.SetInt("diamonds", 10);
        Player(s).OnPlayerGotHit(1000);
        Engine.Frame();
        Assert.Equal(19, ObscuredPrefs.GetInt("high"));
        Assert.Equal(16, ObscuredPrefs.GetInt("diamonds"));
        NoErrors();
    }

    [Fact]
    public void ALowerScoreKeepsTheSavedBest()
    {
        // A best of 1000 is above the score this run reaches, so it is neither overwritten nor
        // replaced in the best-score text. The score stops advancing after game over.
        ObscuredPrefs.SetInt("high", 1000);
        ObscuredPrefs.SetInt("life", 0);
        InGame2Scene s = StartRun();
        Engine.Run(2f);
        Player(s).OnPlayerGotHit(1000);
        Engine.Frame();
        Assert.Equal(1000, ObscuredPrefs.GetInt("high"));
        Assert.Equal("1000", s.highscoreText.text);
        string score = s.scoreText.text;
        Engine.Run(1f);
        Assert.Equal(score, s.scoreText.text);
    }

    static BoxCollider2D Weapon(string tag)
    {
        // A bare collider whose tag chooses which kind of hit the touched object receives. The
        // name is only the tag plus "Hit".
        return new GameObject(tag + "Hit") { tag = tag }.AddComponent<BoxCollider2D>();
    }

    [Fact]
    public void Job12_PooledEnemies()
    {
        InGame2Scene s = StartRun();
        GameObject land = s.enemyPools[0].GetPooledObject();
        land.transform.position = new Vector3(5, 0, 0);
        land.SetActive(true);
        Engine.Frame();
        // A land enemy moves 0.25 left in one frame (5 to 4.75), matching the speed of -0.25
        // checked after the reset.
        Assert.Equal(4.75f, land.transform.position.x, 3);
        BoxCollider2D blade = Weapon("Melee");
        // Five melee touches kill it. It is untagged and gets "die", and enemyAudio index 3 plays.
        // It drops one BlueDiamond and leaves five BloodHeavy clones, one per touch.
        for (int i = 0; i < 5; i++) Engine.Touch(blade, Body(land));
        Engine.Frame();
        Assert.Equal("Untagged", land.tag);
        Assert.Contains("die", land.transform.Find("Graphic").GetComponent<Animator>().triggers);
        Assert.Equal(1, Plays(s.audio.enemyAudio[3]));
        Assert.Equal(1, Count("BlueDiamond(Clone)"));
        Assert.Equal(5, Count("BloodHeavy(Clone)"));
        // Once untagged, the dying enemy no longer hurts the player, so health stays at 500.
        Engine.Touch(Body(land), Body(s.player));
        Assert.Equal(500, s.healthBar.valueCurrent);
        // The death animation's OnDestroyLandEnemy returns it to the pool. It is inactive, back at
        // the origin, tagged Enemies again and at speed -0.25. Killing it again drops a second
        // diamond.
        land.transform.Find("Graphic").SendMessage("OnDestroyLandEnemy");
        Assert.False(land.activeSelf);
        Assert.Equal(new Vector3(0, 0, 0), land.transform.position);
        Assert.Equal("Enemies", land.tag);
        Assert.Equal(-0.25f, land.GetComponent<EnemyLandController>().speed);
        land.SetActive(true);
        for (int i = 0; i < 5; i++) Engine.Touch(blade, Body(land));
        Assert.Equal(2, Count("BlueDiamond(Clone)"));

        GameObject air = s.enemyPools[1].GetPooledObject();
        air.transform.position = new Vector3(-5, 0, 0);
        air.SetActive(true);
        // Two touches from the air enemy leave health at 450.
        Engine.Touch(Body(air), Body(s.player));
        Engine.Touch(Body(air), Body(s.player));
        Assert.Equal(450, s.healthBar.valueCurrent);
        // A Bubble hit gives the air enemy gravity 1 and one Explosion.
        Engine.Touch(Weapon("Bubble"), Body(air));
        Assert.Equal(1f, air.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Equal(1, Count("Explosion(Clone)"));
        // Placed at x -16.95 with speed -0.25, it is expected to be inactive after two frames. Its
        // gravity is reset to 0 and one RedDiamond exists. Five Bubbles after reuse drop a second
        // one.
        air.transform.position = new Vector3(-16.95f, 0, 0);
        air.GetComponent<EnemyAirController>().speedMove = -0.25f;
        Engine.Frame();
        Engine.Frame();
        Assert.False(air.activeSelf);
        Assert.Equal(0f, air.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Equal(1, Count("RedDiamond(Clone)"));
        air.SetActive(true);
        for (int i = 0; i < 5; i++) Engine.Touch(Weapon("Bubble"), Body(air));
        Assert.Equal(2, Count("RedDiamond(Clone)"));

        GameObject trap = s.enemyPools[2].GetPooledObject();
        trap.transform.position = new Vector3(-5, 0, 0);
        trap.SetActive(true);
        // Two trap touches take health from 450 to 350.
        Engine.Touch(Body(trap), Body(s.player));
        Engine.Touch(Body(trap), Body(s.player));
        Assert.Equal(350, s.healthBar.valueCurrent);
        // A staying contact from CheckTrapLeft moves the trap to x -2.
        Engine.Touch(Weapon("CheckTrapLeft"), Body(trap), "Stay");
        Assert.Equal(-2f, trap.transform.position.x, 3);
        NoErrors();
    }

    [Fact]
    public void PoolsReuseRefillDestroyedSlotsAndGrow()
    {
        InGame2Scene s = StartRun();
        PoolScript pool = s.enemyPools[2];
        // While the returned object stays inactive, the pool hands out the same one again.
        GameObject first = pool.GetPooledObject();
        Assert.Same(first, pool.GetPooledObject());
        // A destroyed slot is refilled in place: index 0 holds a new, inactive object.
        Object.Destroy(first);
        Engine.Frame();
        GameObject refill = pool.GetPooledObject();
        Assert.Same(refill, pool.pooledObjects[0]);
        Assert.False(refill.activeSelf);
        // With all three active and willGrow on, the pool adds a fourth and returns it active.
        // With willGrow off and nothing free, it returns null.
        foreach (GameObject trap in pool.pooledObjects) trap.SetActive(true);
        GameObject grown = pool.GetPooledObject();
        Assert.Equal(4, pool.pooledObjects.Count);
        Assert.True(grown.activeSelf);
        pool.willGrow = false;
        Assert.Null(pool.GetPooledObject());
    }

    [Fact]
    public void Job13_Pickups()
    {
        InGame2Scene s = StartRun();
        GameObject ammo = Spawn(s.items[0], -5.4f, 0);
        Engine.Frame();
        // The ammo item drifts 0.1 left in one frame. Picking it up adds 5, so ammo goes from 10
        // to 15 in the text and in rangeWeaponValue, and itemAudio index 5 plays.
        Assert.Equal(-5.5f, ammo.transform.position.x, 3);
        Engine.Touch(Body(ammo), Body(s.player));
        Engine.Frame();
        Assert.False(ammo);
        Assert.Equal("15", s.ammo.text);
        Assert.Equal(15, (int)Player(s).rangeWeaponValue);
        Assert.Equal(1, Plays(s.audio.itemAudio[5]));

        // 500 - 200 = 300, and the health item heals 100, giving 400.
        Player(s).OnPlayerGotHit(200);
        GameObject health = Spawn(s.items[1], -5.4f, 0);
        Engine.Touch(Body(health), Body(s.player));
        Assert.Equal(400, s.healthBar.valueCurrent);
        // An item spawned at x -24.95 is gone within 0.04 s.
        GameObject missed = Spawn(s.items[1], -24.95f, 0);
        Engine.Run(0.04f);
        Assert.False(missed);

        // A LifeUp rises to y 1.2 to 1.3 within 0.5 s and is gone by 1.05 s.
        GameObject lifeUp = Spawn(s.lifeUp, 0, 0);
        Engine.Run(0.5f);
        Assert.InRange(lifeUp.transform.position.y, 1.2f, 1.3f);
        Engine.Run(0.55f);
        Assert.False(lifeUp);
        NoErrors();
    }

    [Fact]
    public void Job14_BossFight()
    {
        InGame2Scene s = StartRun();
        // The boss delay is shortened so the boss is present by 0.55 s, near x 14.5 to 15. It
        // shakes the camera, plays backgroundAudio index 1 and opens the boss bar at 750.
        s.bossSpawner.bossDelayTime = 1f;
        Engine.Run(0.55f);
        GameObject boss = GameObject.FindGameObjectWithTag("Boss");
        Assert.InRange(boss.transform.position.x, 14.5f, 15f);
        Assert.True(s.cameraController.shakeTime > 0);
        Assert.Equal(1, Plays(s.audio.backgroundAudio[1]));
        Slider bar = s.bossLife.transform.Find("Slider").GetComponent<Slider>();
        Assert.True(s.bossLife.activeSelf);
        Assert.Equal(750f, bar.value);
        Engine.Run(2f);
        Assert.Equal(10f, boss.transform.position.x, 1);

        GameObject shot = s.rangePool.GetPooledObject();
        shot.SetActive(true);
        // A range shot and a Bubble together take the bar from 750 to 738. The shot is deactivated
        // on contact.
        Engine.Touch(Body(shot), Body(boss));
        Engine.Touch(Weapon("Bubble"), Body(boss));
        Assert.Equal(738f, bar.value);
        Assert.False(shot.activeSelf);
        boss.SendMessage("OnSpawnBossWeapon");
        Assert.Equal(8.5f, First("BossWeapon(Clone)").transform.position.x, 1);

        // Lethal boss damage hides the bar and shows life "2". A LifeUp appears at (-5.4, 1, 0),
        // and the boss gets "hurt".
        s.bossSpawner.OnBossHurt(1000);
        Engine.Frame();
        Assert.False(s.bossLife.activeSelf);
        Assert.Equal("2", s.life.text);
        Assert.Equal(new Vector3(-5.4f, 1, 0), First("LifeUp(Clone)").transform.position);
        Assert.Contains("hurt", boss.GetComponent<Animator>().triggers);
        Engine.Run(1.2f);
        // After 1.2 s there are six to eight Fire clones. A Blast touch then leaves the bar at 0,
        // and the boss is gone within 6 s without granting another life.
        Assert.InRange(Count("Fire(Clone)"), 6, 8);
        Engine.Touch(Weapon("Blast"), Body(boss));
        Assert.Equal(0f, bar.value);
        Engine.Run(6f);
        Assert.False(boss);
        Assert.Equal("2", s.life.text);
        NoErrors();
    }

    [Fact]
    public void BossTakesAQuarterMoreDamageFrom20000()
    {
        // From a best of 20000 boss damage is raised by a quarter. The -8.75 asserted after a
        // Bubble and a melee hit is 7 raised by a quarter.
        ObscuredPrefs.SetInt("high", 20000);
        InGame2Scene s = StartRun();
        GameObject boss = Spawn(s.boss, 15, 0);
        Engine.Frame();
        Engine.Touch(Weapon("Bubble"), Body(boss));
        Engine.Touch(Weapon("Melee"), Body(boss));
        Assert.Equal(-8.75f, s.bossSpawner.currentBossHp);
    }

    [Fact]
    public void Job15_BossWeapon()
    {
        InGame2Scene s = StartRun();
        // The boss weapon moves 0.1 left in one frame (5 to 4.9). Touching the player costs 75
        // health (500 to 425).
        GameObject weapon = Spawn(s.bossWeapon, 5, 0);
        Engine.Frame();
        Assert.Equal(4.9f, weapon.transform.position.x, 3);
        Engine.Touch(Body(weapon), Body(s.player));
        Assert.Equal(425, s.healthBar.valueCurrent);
        BoxCollider2D blade = Weapon("Melee");
        // Three melee hits leave it intact. The fourth activates its Explosion child and attaches
        // a FireNormal under it.
        for (int i = 0; i < 3; i++) Engine.Touch(blade, Body(weapon));
        Engine.Frame();
        GameObject explosion = weapon.transform.Find("Explosion").gameObject;
        Assert.False(explosion.activeSelf);
        Engine.Touch(blade, Body(weapon));
        Engine.Frame();
        Assert.True(explosion.activeSelf);
        Assert.Same(weapon.transform, First("FireNormal(Clone)").transform.parent);
        // The explosion costs another 30 (425 to 395). The weapon is gone within 0.5 s and
        // enemyAudio index 8 has played once.
        Engine.Touch(Body(explosion), Body(s.player));
        Assert.Equal(395, s.healthBar.valueCurrent);
        Engine.Run(0.5f);
        Assert.False(weapon);
        Assert.Equal(1, Plays(s.audio.enemyAudio[8]));
        NoErrors();
    }

    [Fact]
    public void BossWeaponExplodesOnSpinAndSparesASpinningPlayer()
    {
        InGame2Scene s = StartRun();
        GameObject weapon = Spawn(s.bossWeapon, 5, 0);
        Engine.Frame();
        // While spinning, contact with the weapon does no damage. A Spin hit explodes the weapon
        // at once. The explosion itself still costs 30 (500 to 470).
        s.game.OnPlayerSpinsCalled();
        Engine.Touch(Body(weapon), Body(s.player));
        Assert.Equal(500, s.healthBar.valueCurrent);
        Engine.Touch(Weapon("Spin"), Body(weapon));
        Engine.Frame();
        Assert.True(weapon.transform.Find("Explosion").gameObject.activeSelf);
        Engine.Touch(Body(weapon.transform.Find("Explosion").gameObject), Body(s.player));
        Assert.Equal(470, s.healthBar.valueCurrent);
    }

    [Fact]
    public void Job16_TimeControl()
    {
        InGame2Scene s = StartRun();
        Timeline world = s.game.time, player = s.player.GetComponent<Timeline>();
        // Reports how far the world and player timelines advance over one second, rounded to two
        // places. Each pair below is the expected ratio of the two clocks.
        float[] Advance()
        {
            float w = world.time, p = player.time;
            Engine.Run(1f);
            return new[] { (float)System.Math.Round(world.time - w, 2), (float)System.Math.Round(player.time - p, 2) };
        }
        s.timeController.SlowdownAllButPlayer();
        Assert.Equal(new[] { 0.2f, 1f }, Advance());
        s.timeController.NormalAllButPlayer();
        s.timeController.SlowdownPlayer();
        Assert.Equal(new[] { 1f, 0.2f }, Advance());
        s.timeController.NormalSpeedPlayer();
        s.timeController.SlowdownAll();
        Assert.Equal(new[] { 0.2f, 0.2f }, Advance());
        s.timeController.StopAll();
        Assert.Equal(new[] { 0f, 0f }, Advance());
        s.timeController.SetAllSpeed(1.5f);
        Assert.Equal(new[] { 1.5f, 1.5f }, Advance());
        s.timeController.NormalSpeedAll();
        Assert.Equal(1f, world.timeScale);

        Rigidbody2D body = s.player.GetComponent<Rigidbody2D>();
        // With player physics stopped, a jump produces no velocity.
        s.timeController.StopPlayerPhysics();
        s.game.OnPlayerJump();
        Assert.Equal(0f, body.velocity.y);
        s.timeController.NormalSpeedPhysic();
        Engine.Run(0.3f);
        // With the player clock at 0.2, a jump gives 14 * 0.2 = 2.8.
        s.timeController.SlowdownPlayer();
        s.game.OnPlayerJump();
        Assert.Equal(2.8f, body.velocity.y, 3);
        NoErrors();
    }

    [Fact]
    public void Job17_Effects()
    {
        InGame2Scene s = StartRun();
        ParticleManager particles = GameObject.FindGameObjectWithTag("Particles").GetComponent<ParticleManager>();
        // Both effects are gone by 2.02 s. The explosion is placed where it was asked for, and the
        // fire is returned by name.
        particles.PlayExplosion(new Vector3(1, 2, 0));
        Assert.Equal("FireNormal(Clone)", particles.PlayAndGetFireNormal(Vector3.zero).name);
        Assert.Equal(new Vector3(1, 2, 0), First("Explosion(Clone)").transform.position);
        Engine.Run(2.02f);
        Assert.Equal(0, Count("Explosion(Clone)") + Count("FireNormal(Clone)"));

        // OnPlayerHurt triggers "hurt" and plays playerAudio index 5.
        s.game.OnPlayerHurt();
        Engine.Frame();
        Assert.Contains("hurt", s.hurtPanel.GetComponent<Animator>().triggers);
        Assert.Equal(1, Plays(s.audio.playerAudio[5]));

        Material background = First("Background").GetComponent<Renderer>().material;
        // The background texture scrolls at 0.1 per unit of its timeline's time.
        Assert.Equal(First("Background").GetComponent<Timeline>().time * 0.1f, background.mainTextureOffset.x, 4);
        // OnSetEndGame stops the scrolling: the offset is unchanged after 8 s. Exactly one Snow or
        // Rain effect exists.
        First("Background").SendMessage("OnSetEndGame");
        float offset = background.mainTextureOffset.x;
        Engine.Run(8f);
        Assert.Equal(offset, background.mainTextureOffset.x);
        Assert.Equal(1, Count("Snow(Clone)") + Count("Rain(Clone)"));
        NoErrors();
    }

    [Fact]
    public void Job18_Camera()
    {
        // Vibration is enabled by a plain PlayerPrefs value, not ObscuredPrefs.
        PlayerPrefs.SetInt("vibrate", 1);
        InGame2Scene s = StartRun();
        Engine.Run(2.5f);
        Camera camera = s.cameraController.GetComponent<Camera>();
        // The camera keeps the player at viewport (0.2, 0.5). With the player at y 10, the
        // camera's y is 2.5 after 2.5 s.
        Vector3 seen = camera.WorldToViewportPoint(s.player.transform.position);
        Assert.Equal(0.2f, seen.x, 2);
        Assert.Equal(0.5f, seen.y, 2);
        s.player.transform.position = new Vector3(-5.4f, 10, 0);
        Engine.Run(2.5f);
        Assert.Equal(2.5f, camera.transform.position.y, 2);

        // A shake plays backgroundAudio index 1, vibrates when enabled, and returns shakeTime to 0
        // within 1.6 s.
        s.cameraController.OnShakeCamera();
        Engine.Frame();
        Assert.Equal(1, Plays(s.audio.backgroundAudio[1]));
        Assert.True(Engine.vibrations > 0);
        Engine.Run(1.6f);
        Assert.Equal(0f, s.cameraController.shakeTime);

        // After the game ends and the player is destroyed, the camera stays put even when a new
        // suit object appears.
        s.cameraController.OnGameIsEnded(true);
        Object.Destroy(s.player);
        Engine.Frame();
        Vector3 at = camera.transform.position;
        Spawn(s.suits[0], 5, 0);
        Engine.Run(1f);
        Assert.Equal(at, camera.transform.position);
    }

    [Fact]
    public void NoVibrationWithoutTheSavedChoice()
    {
        InGame2Scene s = StartRun();
        // Without the saved vibrate choice, a shake causes no vibration.
        s.cameraController.OnShakeCamera();
        Engine.Run(0.5f);
        Assert.Equal(0, Engine.vibrations);
    }
}
