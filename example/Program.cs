// The start: does Unity's part for one run. It builds InGame2 from the game's classes, then plays
// it frame by frame, pressing the game's buttons at set moments, and prints what the game's own
// objects show. The host's physics is only this: bodies free of gravity move by their velocity,
// overlapping colliders get their trigger contacts, and animation events fire after their clips.
//
//   dotnet run --project example -- [--mode 0|1] [--suit 0|1] [--seconds N] [--seed N]
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// The fixed step is 0.02 s, or 50 frames a second, so the every-50-frames status line appears
    /// once a second.
    /// </summary>
    const float Frame = 0.02f;

    /// <summary>
    /// Pending messages with their due times; Physics adds to this list and fires and removes
    /// entries as they come due.
    /// </summary>
    static readonly List<(float at, GameObject target, string message)> events = new List<(float, GameObject, string)>();
    /// <summary>
    /// Counts how many of each animator's triggers have already been scheduled, so each trigger
    /// yields one event.
    /// </summary>
    static readonly Dictionary<Animator, int> triggersSeen = new Dictionary<Animator, int>();
    /// <summary>
    /// Objects already given a timed end, such as a blast or a spin, so each gets only one.
    /// </summary>
    static readonly HashSet<GameObject> started = new HashSet<GameObject>();
    /// <summary>
    /// Pairs overlapping on the last frame. Touch fires only for pairs that are new this frame,
    /// like an enter event.
    /// </summary>
    static readonly HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

    // Animation events: the message each clip sends at its end, after a trigger starts it.
    static readonly Dictionary<string, (string message, float after)> clips = new Dictionary<string, (string, float)>
    {
        { "Hit", ("MeleeAnimationFinished", 0.3f) },
        { "Done", ("DestroyThis", 0.3f) },
        { "die", ("OnDestroyLandEnemy", 0.6f) },
        { "attack", ("OnSpawnBossWeapon", 0.5f) },
    };

    public static void Main(string[] args)
    {
        int mode = Option(args, "--mode", 0), suit = Option(args, "--suit", 0), seconds = Option(args, "--seconds", 60);
        // The engine is reset before seeding and before the prefs are written. Both are set before
        // Build, so they are in place before the scene's first frame.
        Engine.Reset();
        UnityEngine.Random.InitState(Option(args, "--seed", 1));
        PlayerPrefs.SetInt("GameMode", mode);
        PlayerPrefs.SetInt("suit", suit);
        InGame2Scene scene = InGame2Scene.Build();
        // These boss settings are changed after Build but before the first Engine.Frame, which is
        // when components wake.
        scene.bossSpawner.bossDelayTime = 20f;
        scene.bossSpawner.bossMaxHP = 20f;
        Console.WriteLine("InGame2, mode " + mode + ", suit " + suit + ", " + seconds + " s at " + (int)(1 / Frame) + " frames a second");

        bool revived = false;
        string last = "";
        GameObject player = null;
        bool bossHere = false;
        // The 1e-4 tolerance keeps float drift from dropping the last frame; 60 seconds gives 3000
        // frames.
        for (int frame = 1; frame * Frame <= seconds + 1e-4f; frame++)
        {
            float t = frame * Frame;
            Press(scene, frame);
            Engine.Frame(Frame);
            Physics(t);
            // Only the first game over triggers a revive video; any later one is left standing.
            if (scene.gameOverPanel.activeSelf && !revived)
            {
                revived = true;
                Console.WriteLine(At(t) + "game over panel shown; the player watches the revive video");
                scene.ads.ShowReviveVideoAds();
            }
            // The assignment inside the condition updates player, and the message prints only when
            // the new object is not null.
            if (scene.player != player && (player = scene.player)) Console.WriteLine(At(t) + "the suit " + player.name + " is spawned");
            // Compares whether a boss exists now with the last known state, so a line is printed
            // on arrival and on leaving.
            if (GameObject.FindGameObjectWithTag("Boss") != null != bossHere)
            {
                bossHere = !bossHere;
                Console.WriteLine(At(t) + (bossHere ? "a boss comes in" : "the boss is gone; lives " + scene.life.text));
            }
            string state = Status(scene);
            // Status prints every 50 frames, and also at once when a changed state includes GAME
            // OVER.
            if (frame % 50 == 0 || (state != last && state.Contains("GAME OVER"))) Console.WriteLine(At(t) + state);
            last = state;
        }
        Console.WriteLine("errors logged: " + Engine.errors.Count);
        foreach (string error in Engine.errors.Distinct().Take(5)) Console.WriteLine("  " + error.Split('\n')[0]);
    }

    /// <summary>The player's presses, at set moments.</summary>
    static void Press(InGame2Scene scene, int frame)
    {
        GameController game = scene.game;
        float t = frame * Frame;
        // Jump is held for exactly one frame every 125 frames, which is every 2.5 s.
        if (frame % 125 == 0) { Engine.Press("Jump"); Say(t, "jump"); }
        if (frame % 125 == 1) Engine.Release("Jump");
        // Every 30 frames a whole hit is made: hold, hit and release in one frame.
        if (frame % 30 == 0) { game.OnPlayerHoldHitButton(); game.OnPlayerHit(); game.OnPlayerReleaseHitButton(); }
        if (frame % 100 == 50) game.OnPlayerShoot();
        if (frame == 250) { Say(t, "summon"); game.OnSummonSkill(); }
        if (frame == 600) { Say(t, "blast"); game.OnBlastSkill(); }
        // The hold lasts from frame 900 to frame 1040, which is 140 frames or 2.8 s.
        if (frame == 900) { Say(t, "hold the hit button"); game.OnPlayerHoldHitButton(); }
        if (frame == 1040) { Say(t, "release it (2.8 s: a bubble)"); game.OnPlayerReleaseHitButton(); }
        if (frame == 1300) { Say(t, "pause"); game.OnPauseButton(); }
        if (frame == 1350) { Say(t, "resume"); game.OnPauseButton(); }
    }

    /// <summary>The host's physics and animation after each frame.</summary>
    static void Physics(float t)
    {
        // Bodies with gravity are left where the game puts them.
        foreach (Rigidbody2D body in UnityEngine.Object.FindObjectsOfType<Rigidbody2D>())
            if (body.gravityScale == 0) body.transform.position += (Vector3)(body.velocity * Frame);

        BoxCollider2D[] colliders = UnityEngine.Object.FindObjectsOfType<BoxCollider2D>();
        HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        foreach (BoxCollider2D a in colliders)
            foreach (BoxCollider2D b in colliders)
                if (a.GetHashCode() < b.GetHashCode() && a.transform.root != b.transform.root && Overlap(a, b)) now.Add((a, b));
        foreach ((BoxCollider2D a, BoxCollider2D b) in now)
            if (!touching.Contains((a, b)) && a && b) Engine.Touch(a, b);
        touching.Clear();
        touching.UnionWith(now);

        foreach (Animator animator in UnityEngine.Object.FindObjectsOfType<Animator>())
        {
            triggersSeen.TryGetValue(animator, out int seen);
            // Only triggers added since the last count are read, and triggers with no clip are
            // ignored. For example, "die" schedules OnDestroyLandEnemy 0.6 s later.
            foreach (string trigger in animator.triggers.Skip(seen))
                if (clips.TryGetValue(trigger, out var clip)) events.Add((t + clip.after, animator.gameObject, clip.message));
            triggersSeen[animator] = animator.triggers.Count;
            if (animator.GetComponent<BlastController>() && started.Add(animator.gameObject))
                events.Add((t + 1f, animator.gameObject, "OnBlastFinished"));
        }
        // The spinning skill's clip: after 4 s it ends the spin and goes.
        foreach (GameObject spin in GameObject.FindGameObjectsWithTag("Spin"))
            if (started.Add(spin)) events.Add((t + 4f, spin, "EndSpin"));
        // ToList copies the due events so they can be removed while looping.
        foreach (var e in events.Where(e => e.at <= t + 1e-4f).ToList())
        {
            events.Remove(e);
            // Events whose target is destroyed or inactive are dropped, not delayed.
            if (!e.target || !e.target.activeInHierarchy) continue;
            if (e.message != "EndSpin") e.target.SendMessage(e.message, null, SendMessageOptions.DontRequireReceiver);
            else
            {
                // EndSpin has no receiver on the spin object; instead the Manager is told the spin
                // is over and the object is destroyed.
                GameObject.FindGameObjectWithTag("Manager").SendMessage("OnSpinningHasStarted", false);
                UnityEngine.Object.Destroy(e.target);
            }
        }
    }

    static bool Overlap(BoxCollider2D a, BoxCollider2D b)
    {
        // Centre distance is compared with half the summed sizes, using a strict less-than. Boxes
        // of width 0.5 and 1.5 overlap in x only when their centres are less than 1 apart.
        return Math.Abs(a.center.x - b.center.x) * 2 < a.size.x + b.size.x && Math.Abs(a.center.y - b.center.y) * 2 < a.size.y + b.size.y;
    }

    static string Status(InGame2Scene s)
    {
        GameObject boss = GameObject.FindGameObjectWithTag("Boss");
        string bossState = boss ? "boss " + s.bossSpawner.currentBossHp + "/" + s.bossSpawner.bossMaxHP + " at x " + boss.transform.position.x.ToString("F1") : "no boss";
        // Destroyed pooled objects are skipped, and only active ones are counted.
        int enemies = s.enemyPools.Sum(p => p.pooledObjects.Count(e => e && e.activeSelf));
        return "life " + s.life.text + " ammo " + s.ammo.text + " summon " + s.summon.text + " blast " + s.blast.text
            + " | HP " + s.healthBar.valueCurrent + "/" + s.healthBar.valueMax + " | score " + s.scoreText.text + " best " + s.highscoreText.text
            + " diamonds " + s.diamondsText.text + " | enemies " + enemies + " | " + bossState + (s.gameOverPanel.activeSelf ? " | GAME OVER" : "");
    }

    static void Say(float t, string what) { Console.WriteLine(At(t) + "> " + what); }
    /// <summary>
    /// The time label is padded to 9 characters so lines stay aligned.
    /// </summary>
    static string At(float t) { return ("t=" + t.ToString("F2") + "s").PadRight(9) + " "; }

    static int Option(string[] args, string name, int fallback)
    {
        int i = Array.IndexOf(args, name);
        // The value must follow its name. A name at the end falls back, and a non-number makes
        // int.Parse throw.
        return i >= 0 && i + 1 < args.Length ? int.Parse(args[i + 1]) : fallback;
    }
}
