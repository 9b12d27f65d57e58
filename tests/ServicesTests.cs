/*
 * Tests for the game's audio, ad-routing, game-service and menu components, driven by frame and
 * time steps (Engine.Frame, Engine.Run) and checked through Engine.log lines, Engine.quits and
 * stored prefs. Helpers build the scene for each test: Source, Clips and Sounds make audio
 * objects, Menu assembles an AdsController with its four network children, and Logged, Shown and
 * Diamonds read back the results. Tests share state through PlayerPrefs, ObscuredPrefs, ES2 and
 * static fields such as Advertisement.outcome or Chartboost.watchesToEnd. Most tests set those
 * values before creating components and then run a frame, so the start-up code reads the intended
 * state.
 */
using System;
using System.Linq;
using ChartboostSDK;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class ServicesTests : GameTest
{
    /// <summary>
    /// Board is the leaderboard id used with GooglePlayManager and GooglePlayController; IosBoard
    /// is the Game Center id used for report, submit, show and load.
    /// </summary>
    const string Board = "YOUR_LEADERBOARD_ID", IosBoard = "com.ninjasoldier.longestrun";

    /// <summary>
    /// Make builds an untagged object with an AudioSource, and only the source is returned.
    /// </summary>
    static AudioSource Source(string name) { return Make(name, "Untagged", typeof(AudioSource)).GetComponent<AudioSource>(); }

    /// <summary>
    /// Names are numbered from 1, so Clips("jump", 2) yields "jump1" and "jump2"; the audio tests
    /// expect OnSetClip 2 to select "jump2".
    /// </summary>
    static AudioClip[] Clips(string name, int count, float length = 1f)
    {
        return Enumerable.Range(1, count).Select(i => new AudioClip(name + i, length)).ToArray();
    }

    /// <summary>
    /// Each object gets its own AudioSource and an AudioInGame with the single clip "s1", so every
    /// slot in an AudioController array has something that could play.
    /// </summary>
    static GameObject[] Sounds(int count)
    {
        return Enumerable.Range(0, count).Select(i =>
        {
            AudioSource s = Source("Sound");
            s.gameObject.AddComponent<AudioInGame>().clips = Clips("s", 1);
            return s.gameObject;
        }).ToArray();
    }

    /// <summary>A menu scene: the AdsManager with its four networks, the diamonds manager, the click sound.</summary>
    static AdsController Menu(bool networksOn = true)
    {
        // The level is loaded first so the components created below belong to Menu2; Job23_Menus
        // later relies on this starting level.
        Application.LoadLevel("Menu2");
        GameObject manager = Make("AdsManager", "AdsManager");
        AdsController ads = manager.AddComponent<AdsController>();
        ads.admobController = Network<AdmobController>(manager);
        ads.unityController = Network<UnityAdsController>(manager);
        ads.chartboostController = Network<ChartboostController>(manager);
        ads.colonyController = Network<AdColonyController>(manager);
        // AdColony gets zone ids here because its show calls use them.
        ads.colonyController.GPInterstitialID = "colony-interstitial";
        ads.colonyController.GPRewardVideoID = "colony-video";
        ads.menu2Controller = Make("Menu").AddComponent<ControlBGManager>();
        ads.menu2Controller.diamondsText = Make("Diamonds").AddComponent<Text>();
        ads.watchAdsButton = Make("WatchAds").AddComponent<Button>();
        // The chained assignment gives all four shouldLoad flags the same value, so one argument
        // switches every network on or off.
        ads.shouldLoadChartboost = ads.shouldLoadAdmob = ads.shouldLoadUnityAds = ads.shouldLoadAdColony = networksOn;
        // With a frequency of 3, Job20_AdsRouting expects a stored count of 4 to step to 5 with no
        // ad and then to 6 with one.
        ads.interstitialFrequency = 3;
        // The BGAudio tag lets ShowMoreApps find this click sound by tag, as Job20_AdsRouting
        // checks.
        GameObject click = Make("BGAudio", "BGAudio", typeof(AudioSource), typeof(BGAudioController));
        click.GetComponent<BGAudioController>().clickAudio = click.GetComponent<AudioSource>();
        return ads;
    }

    /// <summary>
    /// Each network sits on its own child of the manager, named after its type.
    /// </summary>
    static T Network<T>(GameObject manager) where T : Component, new()
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.transform.parent = manager.transform;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Counts the Engine.log entries that begin with the given prefix.
    /// </summary>
    static int Logged(string start) { return Engine.log.Count(l => l.StartsWith(start)); }

    /// <summary>Interstitials shown by Chartboost, AdMob or AdColony.</summary>
    static int Shown()
    {
        // Unity Ads shows and rewarded videos leave none of these three markers, so they do not
        // add to this count.
        return Logged("didDisplayInterstitial") + Logged("HandleInterstitialClosed") + Logged("Play AdColony Video");
    }

    /// <summary>
    /// Each finished rewarded video is expected to add 50 to this value.
    /// </summary>
    static int Diamonds() { return ObscuredPrefs.GetInt("diamonds"); }

    [Fact]
    public void Job19_Audio()
    {
        AudioController audio = Make("Audio").AddComponent<AudioController>();
        AudioSource jump = Source("Jump"), air = Source("Air"), ground = Source("Ground"), boss = Source("Boss"), music = Source("Music");
        jump.gameObject.AddComponent<AudioInGame>().clips = Clips("jump", 2);
        air.gameObject.AddComponent<AudioInGame>().clips = Clips("air", 1);
        ground.gameObject.AddComponent<AudioInGame>().clips = Clips("ground", 1);
        audio.playerAudio = new[] { jump.gameObject };
        audio.enemyAudio = new[] { air.gameObject, ground.gameObject };
        BossAudio bossAudio = boss.gameObject.AddComponent<BossAudio>();
        bossAudio.clips = Clips("boss", 2);
        bossAudio.autoMute = true;
        // The pref is set before the first frame so the components read it when they start.
        PlayerPrefs.SetInt("audio", 0);
        music.clip = new AudioClip("music", 120f);
        music.gameObject.AddComponent<AudioBGInGame>();
        Engine.Frame();

        // Two jump requests in the same frame are expected to give one play.
        audio.OnPlayerJumpAudio();
        audio.OnPlayerJumpAudio();
        // Index 1 is expected to play air, the first entry of enemyAudio, and to leave ground
        // untouched.
        audio.CallEnemiesAudio(1);
        Engine.Frame();
        Assert.Equal((1, "jump1"), (jump.plays, jump.clip.name));
        Assert.Equal((1, 0), (air.plays, ground.plays));
        // OnSetClip 2 switches the jump source to its second clip, so the next play uses "jump2".
        jump.SendMessage("OnSetClip", 2);
        audio.OnPlayerJumpAudio();
        Engine.Frame();
        Assert.Equal((2, "jump2", true), (jump.plays, jump.clip.name, jump.isPlaying));

        // Two OnSetHasPlay messages in one frame give a single play, and autoMute leaves the boss
        // source muted.
        boss.SendMessage("OnSetClip", 2);
        boss.SendMessage("OnSetHasPlay");
        boss.SendMessage("OnSetHasPlay");
        Engine.Frame();
        Assert.Equal((1, "boss2", true), (boss.plays, boss.clip.name, boss.mute));

        music.Play();
        music.SendMessage("OnAudioPaused");
        Assert.False(music.isPlaying);
        music.SendMessage("OnAudioResumed");
        Assert.True(music.isPlaying);
        // Stopping fades the music instead of cutting it: the volume is expected to be 0.9 after
        // 1.1 s and 0.05 after 4 s more.
        music.SendMessage("OnAudioStopped");
        Engine.Run(1.1f);
        Assert.Equal(0.9f, music.volume, 3);
        Engine.Run(4f);
        Assert.Equal(0.05f, music.volume, 3);
        NoErrors();
    }

    /// <summary>sfx 0 silences every sound call; BossAudio drops a request while busy.</summary>
    [Fact]
    public void Audio_MutedOrBusyRequestsPlayNothing()
    {
        // The sfx pref is written before the controller exists, so the mute applies from its
        // start-up.
        PlayerPrefs.SetInt("sfx", 0);
        AudioController muted = Make("Audio").AddComponent<AudioController>();
        (muted.playerAudio, muted.enemyAudio, muted.itemAudio, muted.backgroundAudio) = (Sounds(7), Sounds(10), Sounds(6), Sounds(4));
        BossAudio boss = Source("Boss").gameObject.AddComponent<BossAudio>();
        boss.clips = Clips("boss", 1);
        Engine.Frame();

        // Reflection gathers every public method declared on AudioController itself, so a sound
        // call added later is covered by this test without edits.
        string[] calls = typeof(AudioController).GetMethods().Where(m => m.DeclaringType == typeof(AudioController)).Select(m => m.Name).ToArray();
        // Adds up the plays over all four arrays, so a single play anywhere fails the test.
        Func<AudioController, int> plays = a => a.playerAudio.Concat(a.enemyAudio).Concat(a.itemAudio).Concat(a.backgroundAudio).Sum(s => s.GetComponent<AudioSource>().plays);
        foreach (string call in calls) muted.SendMessage(call);
        Engine.Frame();
        Assert.Equal(0, plays(muted));

        AudioSource source = boss.GetComponent<AudioSource>();
        // Within the one-second clip a second request is dropped; after 1.1 s the clip has ended,
        // so the third request plays and the count reaches 2.
        boss.SendMessage("OnSetHasPlay");
        Engine.Frame();
        boss.SendMessage("OnSetHasPlay");
        Engine.Run(1.1f);
        Assert.Equal((1, false), (source.plays, source.isPlaying));
        boss.SendMessage("OnSetHasPlay");
        Engine.Frame();
        Assert.Equal(2, source.plays);
        NoErrors();
    }

    [Fact]
    public void Job20_AdsRouting()
    {
        // Seeding the stored counter at 4 makes the second interstitial call land on 6, a multiple
        // of the frequency 3.
        ES2.Save(4, "interstitial");
        AdsController ads = Menu();
        Engine.Frame();
        // After one frame a rewarded video is loaded, and that enables the WatchAds button.
        Assert.True(ads.rewardVideoIsAvailable && ads.watchAdsButton.interactable);

        ads.ShowInterstitialAds();
        Assert.Equal(0, Shown());
        ads.ShowInterstitialAds();
        Assert.Equal((1, 6), (Shown(), ES2.Load<int>("interstitial")));

        ads.RewardedVideoButtonClicked();
        Assert.Equal((50, "50"), (Diamonds(), ads.menu2Controller.diamondsText.text));

        ads.ShowInterstitialsWithDelay(); // with seed 0 this roll is within 1-8, so an ad is scheduled
        // No ad has shown 0.6 s after scheduling, but one has by 0.8 s, which bounds the delay.
        Engine.Run(0.6f);
        Assert.Equal(1, Shown());
        Engine.Run(0.2f);
        Assert.Equal(2, Shown());

        ads.ShowMoreApps();
        Assert.Equal(1, GameObject.FindGameObjectWithTag("BGAudio").GetComponent<AudioSource>().plays);
        Assert.Equal(1, Logged("didDisplayMoreApps"));

        Assert.Equal(0, Engine.quits);
        // After ChangeListeners, each of these four show paths is expected to raise Engine.quits,
        // and the loop checks each one separately.
        ads.ChangeListeners();
        foreach (Action show in new Action[] { ads.ShowChartboostInterstitials, ads.ShowAdmobInterstitials, ads.colonyController.ShowInterstitial, ads.unityController.ShowDefaultInterstitial })
        {
            int quits = Engine.quits;
            show();
            Assert.True(Engine.quits > quits);
        }
        NoErrors();
    }

    /// <summary>A bought game counts and saves the interstitial calls but shows none, on any path.</summary>
    [Fact]
    public void Ads_BoughtGameShowsNoInterstitial()
    {
        // The bought flag is saved before the menu is built so the controller reads it at
        // start-up.
        ES2.Save(true, "bought");
        AdsController ads = Menu();
        Engine.Frame();
        for (int i = 0; i < 3; i++) ads.ShowInterstitialAds();
        // Three calls still raise the saved counter from 0 to 3, but no ad is shown.
        Assert.Equal(3, ES2.Load<int>("interstitial"));
        ads.ShowOnlyInterstitialAds();
        // Frequency 1 would make every call show an ad, so a zero count here comes from the bought
        // flag alone.
        ads.interstitialFrequency = 1;
        ads.ShowInterstitialAds();
        Assert.Equal(0, Shown());
        NoErrors();
    }

    /// <summary>Networks whose shouldLoad flag is off are skipped.</summary>
    [Fact]
    public void Ads_NetworksOffAreSkipped()
    {
        AdsController ads = Menu(false);
        Engine.Frame();
        // With every network off, no rewarded video loads and the button stays disabled.
        Assert.False(ads.watchAdsButton.interactable);
        ads.RewardedVideoButtonClicked();
        for (int i = 0; i < 3; i++) ads.ShowInterstitialAds();
        Assert.Equal((0, 0), (Shown(), Diamonds()));

        // The flag is switched on after start-up, and the next call uses AdColony, so flags are
        // read when an ad is shown.
        ads.shouldLoadAdColony = true;
        ads.interstitialFrequency = 1;
        ads.ShowInterstitialAds();
        Assert.Equal((1, 1), (Logged("Play AdColony Video"), Shown()));
        NoErrors();
    }

    [Fact]
    public void Job21_AdNetworks()
    {
        AdsController ads = Menu();
        Engine.Frame();
        ChartboostController chartboost = ads.chartboostController;
        AdColonyController colony = ads.colonyController;
        UnityAdsController unity = ads.unityController;
        // One frame after start-up, every network is expected to report its ads as loaded.
        Assert.True(chartboost.CheckIfInterstitialIsLoaded() && chartboost.CheckIfRewardVideoIsLoaded() && chartboost.CheckMoreApps());
        Assert.True(ads.admobController.CheckInterstitialIsLoaded() && colony.CheckInterstitial() && colony.CheckRewardVideo());
        Assert.True(unity.interstitialIsLoaded && unity.rewardedIsLoaded && unity.reviveVideoIsLoaded);

        // Each network's finished rewarded video adds 50, so three networks give 50, 100 and 150.
        chartboost.ShowRewardedVideo();
        Assert.Equal(50, Diamonds());
        colony.ShowRewardedVideo();
        Assert.Equal(100, Diamonds());
        unity.ShowRewardedVideoAds();
        Assert.Equal(150, Diamonds());

        ads.admobController.ShowInterstitial();
        chartboost.ShowInterstitial();
        colony.ShowInterstitial();
        Assert.Equal(3, Shown());
        // After showing, AdMob and Chartboost report loaded again, so a shown interstitial is
        // replaced.
        Assert.True(ads.admobController.CheckInterstitialIsLoaded() && chartboost.CheckIfInterstitialIsLoaded());
        // Engine.quits stays at 0 because ChangeListeners was not called in this test.
        Assert.Equal(0, Engine.quits);
        NoErrors();
    }

    /// <summary>A video stopped early gives no reward: Unity Ads and AdColony say so in a toast.</summary>
    [Fact]
    public void Ads_UnfinishedVideosGiveNoReward()
    {
        AdsController ads = Menu();
        Engine.Frame();
        // Skipped on Unity Ads and watchesToEnd false on AdColony and Chartboost each stop a video
        // early.
        Advertisement.outcome = ShowResult.Skipped;
        ads.unityController.ShowRewardedVideoAds();
        AdColony.watchesToEnd = false;
        ads.colonyController.ShowRewardedVideo();
        Chartboost.watchesToEnd = false;
        ads.chartboostController.ShowRewardedVideo();
        Assert.Equal(0, Diamonds());
        // Only two toasts are expected: Chartboost withholds the reward without showing one.
        Assert.Equal(2, Logged("Toast: "));
        NoErrors();
    }

    /// <summary>AdMob retries a failed load up to 50 times; Unity Ads retries a failed show 4 times.</summary>
    [Fact]
    public void Ads_FailuresRetry()
    {
        // With 50 failing loads the controller still ends up loaded; with 52 it gives up before a
        // load succeeds.
        GoogleMobileAds.Api.AdView.failingLoads = 50;
        AdmobController retried = Make("Admob").AddComponent<AdmobController>();
        Engine.Frame();
        GoogleMobileAds.Api.AdView.failingLoads = 52;
        AdmobController givenUp = Make("Admob2").AddComponent<AdmobController>();
        Engine.Frame();
        Assert.True(retried.CheckInterstitialIsLoaded());
        Assert.False(givenUp.CheckInterstitialIsLoaded());

        AdsController ads = Menu();
        Engine.Frame();
        Advertisement.outcome = ShowResult.Failed;
        ads.unityController.ShowRewardedVideoAds();
        // Five "Ads Error" lines are the first failed show plus four retries, and no diamonds are
        // given.
        Assert.Equal((5, 0), (Logged("Ads Error"), Diamonds()));
        NoErrors();
    }

    /// <summary>In InGame2 a skipped or unfinished revive video leaves the game over; a finished Unity Ads one ends it.</summary>
    [Fact]
    public void Ads_ReviveNeedsAFinishedVideo()
    {
        // With no lives left, touching the Destroy-tagged pit ends the run, and 1.1 s later the
        // game-over panel is up.
        ObscuredPrefs.SetInt("life", 0);
        InGame2Scene scene = StartRun();
        BoxCollider2D pit = Make("Pit", "Destroy", typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
        Engine.Touch(scene.player.GetComponent<BoxCollider2D>(), pit);
        Engine.Run(1.1f);
        Advertisement.outcome = ShowResult.Skipped;
        scene.ads.unityController.ShowReviveVideo();
        Chartboost.watchesToEnd = false;
        scene.ads.ShowReviveVideoAds();
        Engine.Frame();
        Assert.True(scene.gameOverPanel.activeSelf);
        // The single toast comes from the skipped Unity Ads revive; the unfinished Chartboost
        // video adds none.
        Assert.Equal(1, Logged("Toast: "));
        Advertisement.outcome = ShowResult.Finished;
        scene.ads.unityController.ShowReviveVideo();
        Assert.False(scene.gameOverPanel.activeSelf);
        NoErrors();
    }

    [Fact]
    public void Job22_GameServices()
    {
        // A rival score is stored before the controllers exist, so the first leaderboard load
        // finds it as leader.
        GooglePlayConnection.playerName = "Rival";
        GooglePlayManager.Instance.SubmitScoreById(Board, 5000);
        GooglePlayConnection.playerName = "Player";
        GameObject services = Make("GameServices", "Untagged", typeof(GameServiceController), typeof(GooglePlayController));
        GameServiceController game = services.GetComponent<GameServiceController>();
        game.googleController = services.GetComponent<GooglePlayController>();
        Engine.Frame();
        // Sign-in takes between 0.46 and 0.52 s, so the first check sees no connection and the
        // second sees one.
        Engine.Run(0.46f);
        Assert.False(game.CheckGameServiceConnected());
        Engine.Run(0.06f);
        Assert.True(game.CheckGameServiceConnected() && game.googleController.playerIsConnected);
        Assert.Equal(("Rival", 5000), (game.LoadLeaderName(), game.LoadLeaderScore()));

        game.SubmitScoreToLeaderboard(7000);
        // The 7000 score only becomes the leader after LoadTopScore refreshes the board.
        game.googleController.LoadTopScore();
        Assert.Equal(("Player", 7000), (game.LoadLeaderName(), game.LoadLeaderScore()));
        game.UnlockAchievement("first-run");
        game.ShowLeaderboard();
        Assert.Equal(new[] { "first-run" }, GooglePlayManager.Instance.unlockedAchievements);
        Assert.Equal("longest_run", GooglePlayManager.Instance.shownLeaderboard);

        // After Menu1 loads, a second GameServices object is expected to be destroyed within a
        // second while the first survives; Unity's object truth test is false for a destroyed
        // object.
        Application.LoadLevel("Menu1");
        GameObject copy = Make("GameServices", "Untagged", typeof(GameServiceController));
        Engine.Run(1f);
        Assert.True(services && !copy);

        // The rival score is reported to Game Center before the controller starts, so
        // InitGameCenter loads it as leader.
        GameCenterManager.playerAlias = "Rival";
        GameCenterManager.ReportScore(9000, IosBoard);
        GameCenterManager.playerAlias = "Player";
        IOSCenterController ios = Make("GameCenter").AddComponent<IOSCenterController>();
        Engine.Frame();
        ios.InitGameCenter();
        Assert.Equal(("Rival", 9000, true), (ios.leaderName, ios.leaderScore, ios.CheckIfConnected()));
        ios.SubmitScoreToLeaderboard(12000, IosBoard);
        ios.UnlockAchievement("first-run");
        ios.ShowLeaderboard(IosBoard);
        // An unlocked achievement is reported as 100 percent complete.
        Assert.Equal(100f, GameCenterManager.achievements["first-run"]);
        Assert.Equal(IosBoard, GameCenterManager.shownLeaderboard);
        // Loading the top entry again replaces the cached leader with the player's 12000.
        GameCenterManager.LoadScore(IosBoard, 1, 1, GK_TimeSpan.ALL_TIME, GK_CollectionType.GLOBAL);
        Assert.Equal(("Player", 12000), (ios.leaderName, ios.leaderScore));

        // A new controller reads the same leader after the old one is destroyed, so the leader
        // comes from GameCenterManager's state and not from the destroyed component.
        UnityEngine.Object.Destroy(ios.gameObject);
        IOSCenterController reloaded = Make("GameCenter").AddComponent<IOSCenterController>();
        Engine.Frame();
        reloaded.InitGameCenter();
        Assert.Equal(("Player", 12000), (reloaded.leaderName, reloaded.leaderScore));
        NoErrors();
    }

    /// <summary>Before sign-in scores, achievements and boards are dropped; an empty board leaves no leader.</summary>
    [Fact]
    public void GameServices_NothingIsSentBeforeSignIn()
    {
        GooglePlayController google = Make("Google").AddComponent<GooglePlayController>();
        IOSCenterController ios = Make("GameCenter").AddComponent<IOSCenterController>();
        Engine.Frame();
        // These calls come before sign-in and are expected to leave no trace in either service.
        google.SubmitScoreToLeaderboard(Board, 10);
        google.UnlockAchievement("a");
        google.ShowLeaderboard();
        ios.SubmitScoreToLeaderboard(10, IosBoard);
        ios.UnlockAchievement("a");
        ios.ShowLeaderboard(IosBoard);
        Assert.Empty(GooglePlayManager.Instance.unlockedAchievements);
        Assert.Empty(GameCenterManager.achievements);
        Assert.Null(GooglePlayManager.Instance.shownLeaderboard ?? GameCenterManager.shownLeaderboard);

        google.ConnectToGooglePlay();
        ios.InitGameCenter();
        Assert.True(google.playerIsConnected && ios.CheckIfConnected());
        // The board is empty after sign-in, so neither controller has a leader name; the ?? passes
        // only if both are null.
        Assert.Null(google.leaderName ?? ios.leaderName);
        NoErrors();
    }

    [Fact]
    public void Job23_Menus()
    {
        // A high score of 12000 and 30 diamonds are stored before the menu starts and read during
        // start-up.
        ObscuredPrefs.SetInt("high", 12000);
        ObscuredPrefs.SetInt("diamonds", 30);
        Sprite[] medals = Enumerable.Range(0, 5).Select(i => new Sprite("medal" + i)).ToArray();
        AdsController ads = Menu();
        SplashController splash = Make("Splash").AddComponent<SplashController>();
        splash.waitTime = 2f;
        GameObject title = Make("Title", "Untagged", typeof(Animator), typeof(TitleController));
        GameObject hero = Make("Hero", "Untagged", typeof(Animator), typeof(HeroController));
        AchievementPanelController panel = Make("Achievements", "Untagged", typeof(Animator), typeof(AchievementPanelController)).GetComponent<AchievementPanelController>();
        panel.medals = medals;
        panel.medalImages = Enumerable.Range(0, 5).Select(i => Make("Slot", "Untagged", typeof(Image)).GetComponent<Image>()).ToArray();
        BestRunController best = Make("BestRun").AddComponent<BestRunController>();
        best.medal = Make("Medal", "Untagged", typeof(Image));
        best.medalsList = medals;
        WatchVideoController watch = Make("WatchVideo").AddComponent<WatchVideoController>();
        Engine.Frame();

        title.GetComponent<TitleController>().StartFadeIn();
        hero.GetComponent<HeroController>().StartAnimation();
        panel.AnimateSlideIn();
        panel.AnimateSlideOut();
        Assert.Equal(new[] { "fadeIn" }, title.GetComponent<Animator>().triggers);
        Assert.Equal(new[] { "slide" }, hero.GetComponent<Animator>().triggers);
        Assert.Equal(new[] { "slideIn", "slideOut" }, panel.GetComponent<Animator>().triggers);
        // With the high score at 12000, the first three medal slots are filled and the last two
        // stay empty.
        Assert.Equal(medals.Take(3).Append(null).Append(null), panel.medalImages.Select(i => i.sprite));

        Image medal = best.medal.GetComponent<Image>();
        // 25000 selects medals[3], while 1999 hides the medal image altogether.
        best.ChangeMedalImage(25000);
        Assert.Equal((medals[3], true), (medal.sprite, medal.enabled));
        best.ChangeMedalImage(1999);
        Assert.False(medal.enabled);

        // Opening the dialog changes nothing; only the YES answer adds 50, giving 80, and updates
        // the diamonds text.
        watch.ShowDialog();
        Assert.Equal(30, Diamonds());
        AndroidDialog.shown.Answer(AndroidDialogResult.YES);
        Assert.Equal((80, "80"), (Diamonds(), ads.menu2Controller.diamondsText.text));

        // The splash waits 2 s: at 1.9 s the level is still Menu2, and by 2.1 s Menu1 is loaded.
        Engine.Run(1.9f);
        Assert.Equal("Menu2", Application.loadedLevelName);
        Engine.Run(0.2f);
        Assert.Equal("Menu1", Application.loadedLevelName);
        NoErrors();
    }
}
