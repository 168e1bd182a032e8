/*
 * Exercises the stats, marks, achievements, leaderboards and login panel together through the test
 * host. Each test builds its objects with Host.Build, advances frames with Host.Step or
 * Host.RunFor, and reads results from the recorded Social reports and Host.Errors. The constructor
 * signs out and empties the recorded progress and scores, so a report only appears once a test
 * authenticates or the login panel signs in. Counters such as Recycler.MetalRecycled are static
 * and are written directly. Restart followed by a fresh Stats shows what survived in saved data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Props.OnlineServices;
using Assets.Props.Player;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StatsTests : GameTest
{
    /// <summary>
    /// Every test starts signed out with nothing recorded, so a ContainsKey check sees only what
    /// that test caused.
    /// </summary>
    public StatsTests()
    {
        PlayGamesPlatform.Activate().SignOut();
        Social.ReportedProgress.Clear();
        Social.ReportedScores.Clear();
    }

    private static Stats NewStats()
    {
        // The new component is reached through the static Stats.Instance once the build has run,
        // not through the value the lambda returns.
        Host.Build(() => new GameObject("Stats").AddComponent<Stats>());
        return Stats.Instance;
    }

    // A bullet of the ship's pool: made ready once (as the pool does), then fired at a place.
    private static T Fire<T>(Vector3 at) where T : Bullet
    {
        T bullet = null;
        Host.Build(() =>
        {
            var go = new GameObject("Bullet", typeof(Rigidbody2D), typeof(BoxCollider2D));
            bullet = go.AddComponent<T>();
            bullet.HitPoints = 1;
            bullet.ExplosionAnimation = new GameObject("Explosion");
        });
        // Turning the object off and on again, with the position set in between, replays the
        // disable and enable messages a pooled bullet gets on reuse. The Step then runs a frame so
        // the bullet can meet a collider at that place.
        bullet.gameObject.SetActive(false);
        bullet.transform.position = at;
        bullet.gameObject.SetActive(true);
        Host.Step();
        return bullet;
    }

    // A crate as it reaches the ship: the recycler only reads it.
    private static T Crate<T>() where T : AGarbage
    {
        var go = new GameObject("Crate");
        // Adding the component to an inactive object keeps Unity from running its Awake, so the
        // crate does nothing of its own here.
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    private static TakeHits Target(Vector3 at, bool shield)
    {
        TakeHits target = null;
        Host.Build(() =>
        {
            var go = new GameObject("Enemy", typeof(BoxCollider2D)) { tag = "enemy" };
            go.transform.position = at;
            target = go.AddComponent<TakeHits>();
            target.HitPointsFactor = 1000;
            // BounceBullets marks the target as shielded; the online-services test fires a
            // piercing bullet at such a target.
            target.BounceBullets = shield;
        });
        // The frame lets the new collider join the physics world before any bullet is fired at it.
        Host.Step();
        return target;
    }

    /// <summary>
    /// Traces the metal counter across scenes. The first game adds 7, which the menu still reads as
    /// the game count. Loading the next game resets the game count to 0 while the total stays 7.
    /// That game adds 3, and the menu load stores it. The later 100 has no scene change after it,
    /// so after Restart the saved total is 7 + 3 = 10 and the game count is 0.
    /// </summary>
    [Fact]
    public void Stats_GameCountersResetOnTheGameSceneAndTotalsSurviveARestart()
    {
        // Both scenes rebuild a Navigation object, so LoadGameLevel and LoadMenu have somewhere to
        // go.
        Host.RegisterScene(Navigation.N_Game, () => Scenes.BuildNavigation());
        Host.RegisterScene(Navigation.N_Menu, () => Scenes.BuildNavigation());
        Host.Build(() =>
        {
            new GameObject("Stats").AddComponent<Stats>();
            Scenes.BuildNavigation();
        });

        Navigation.Instance.LoadGameLevel();
        Host.Step();
        Recycler.MetalRecycled += 7;
        Navigation.Instance.LoadMenu();
        Host.Step();
        Assert.Equal(7, Stats.Instance.GetMetalCount(true)); // the menu still reads the game that ended

        Navigation.Instance.LoadGameLevel();
        Host.Step();
        Assert.Equal(0, Stats.Instance.GetMetalCount(true));
        Assert.Equal(7, Stats.Instance.GetMetalCount(false));
        Recycler.MetalRecycled += 3;
        Navigation.Instance.LoadMenu();
        Host.Step();
        Recycler.MetalRecycled += 100; // not saved: no scene change before the program stops

        Restart();
        Stats stats = NewStats();
        Assert.Equal(10, stats.GetMetalCount(false));
        Assert.Equal(0, stats.GetMetalCount(true));
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Six shots go out as hit, hit, miss, hit, hit, hit, so the damage count is 5 and the longest
    /// run of hits is the last three. The sniper mark needing 3 is earned and the one needing 5 is
    /// not, which is why SniperMark is expected once. Two fly kills earn FlySwatterMark until a
    /// SpiderBaby kill. One big gun crate and two ability crates leave BigGunProMark out and
    /// SAProMark in.
    /// </summary>
    [Fact]
    public void Stats_StreakKillsAndCratesFeedTheMarks()
    {
        Stats stats = NewStats();
        SpaceShip ship = null;
        MarksGenerator marks = null;
        SniperMark sniper = null, sniperNext = null;
        Host.Build(() =>
        {
            ship = Scenes.BuildShip(null);
            Scenes.BuildWeapons(ship, null);

            var go = new GameObject("Marks");
            marks = go.AddComponent<MarksGenerator>();
            sniper = go.AddComponent<SniperMark>();
            sniper.ShotsNeeded = 3;
            sniper.ShotsForNextLevel = 5;
            sniperNext = go.AddComponent<SniperMark>();
            sniperNext.ShotsNeeded = 5;
            sniperNext.ShotsForNextLevel = 10;
            go.AddComponent<FlySwatterMark>();
            go.AddComponent<BigGunProMark>();
            go.AddComponent<SAProMark>();
        });
        ship.EquipBigGun(ABigGun.BigGunType.SUPERSHOT);
        ship.EquipSpecialAbility(ASpecialAbility.SpecialAbilities.BLAST);
        ship.gameObject.SetActive(false); // only the ship's weapons take part here

        TakeHits enemy = Target(new Vector3(3, 0, 0), false);
        foreach (bool hit in new[] { true, true, false, true, true, true })
        {
            // A missed shot aims at (-3, 0, 0), the opposite side from the enemy at (3, 0, 0).
            Bullet bullet = Fire<RegularBullet>(hit ? enemy.transform.position : new Vector3(-3, 0, 0));
            if (bullet.gameObject.activeSelf) bullet.gameObject.SetActive(false); // left the screen
        }
        Assert.Equal(5, stats.GetDamageCount());

        stats.AddKill(Enemy.EnemiesTypes.Moskito);
        stats.AddKill(Enemy.EnemiesTypes.Moskitor);
        ship.Recycler.Recycle(Crate<BigGunGarbage>());
        ship.Recycler.Recycle(Crate<SpecialAbilityGarbage>());
        ship.Recycler.Recycle(Crate<SpecialAbilityGarbage>());

        Assert.Equal(new[] { "SniperMark", "FlySwatterMark", "SAProMark" },
            marks.GetEarnedMarks().Select(m => m.GetType().Name));

        stats.AddKill(Enemy.EnemiesTypes.SpiderBaby); // no longer only flies
        Assert.False(marks.GetComponent<FlySwatterMark>().Obtained());
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// The first check traces one Metal update. With 4 already recycled, ResetTempStats starts a
    /// new game at that total. Raising the counter to 10 then reports previous total 4, total 10,
    /// previous game 0 and game 10 - 4 = 6. The rest signs in and builds the online services with a
    /// ProtectorMark and nine AwayMarks, then checks the progress the reports carry once the batch
    /// goes out.
    /// </summary>
    [Fact]
    public void Stats_UpdatesCarryTheKeysStatAchievementsReport()
    {
        var seen = new List<(string key, int prevTotal, int total, int prevGame, int game)>();
        Stats stats = NewStats();
        stats.OnStatsUpdated += (k, pt, t, pg, g) => seen.Add((k, pt, t, pg, g));
        Recycler.MetalRecycled = 4;
        stats.ResetTempStats();
        Recycler.MetalRecycled = 10;
        Assert.Equal(("Metal", 4, 10, 0, 6), seen.Last());

        // Signing the local user in lets the reports made after the build reach
        // Social.ReportedProgress.
        Social.localUser.Authenticate(null);
        Host.Build(() =>
        {
            BuildOnlineServices();
            var go = new GameObject("Marks");
            go.AddComponent<MarksGenerator>();
            go.AddComponent<ProtectorMark>().Name = "Pro Protector";
            go.GetComponent<ProtectorMark>().MinDamageAmountNextLevel = 10;
            for (int i = 0; i < 9; i++) go.AddComponent<AwayMark>(); // ten marks in one round
        });
        Host.Step();
        // Nine kills, a miss and nine more never make ten kills in a row. The single GhostShark
        // kill after the assertion makes the tenth in a row since the miss.
        for (int i = 0; i < 9; i++) stats.AddKill(Enemy.EnemiesTypes.GhostShark);
        stats.AddMiss();
        for (int i = 0; i < 9; i++) stats.AddKill(Enemy.EnemiesTypes.GhostShark);
        Assert.False(Social.ReportedProgress.ContainsKey("GhostKiller")); // the miss broke the streak
        stats.AddKill(Enemy.EnemiesTypes.GhostShark);
        stats.AddKill(Enemy.EnemiesTypes.BigBecky);
        stats.AddHiddenJellyfishKill();
        stats.AddGreenCellDuplication();
        stats.AddGunFacOpened();
        stats.AddInGameBonus("BOUNCEKILL");
        // The returned list is dropped; the mark check runs here, before the batch is sent, so
        // ProProtector and Marksman are among the values reported.
        UnityEngine.Object.FindObjectOfType<MarksGenerator>().GetEarnedMarks();
        Host.RunFor(1.1f); // the batch is sent

        var expected = new Dictionary<string, double>
        {
            { "GhostKiller", 100 }, { "BigBecky", 100 }, { "FirstKill", 100 }, { "Seargent", 2 },
            { "Fisherman", 5 }, { "Mitosis", 1 }, { "ShoppingAddict", 10 }, { "BackStabber", 0.1 },
            { "ProProtector", 20 }, { "Marksman", 100 },
        };
        foreach (var pair in expected)
            Assert.Equal(pair.Value, Social.ReportedProgress[pair.Key], 6);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// A first run saves 500 metal and one Moskito kill. After Restart only the saved data remains,
    /// so the start-up reports carry a kill total of 1, metal of 500 and a per-game metal of 0.
    /// </summary>
    [Fact]
    public void OnlineServices_AchievementsLeaderboardsAndTheLoginPanel()
    {
        Stats stats = NewStats();
        Recycler.MetalRecycled = 500;
        stats.AddKill(Enemy.EnemiesTypes.Moskito);
        stats.Save();
        Restart();

        SocialLogin panel = null;
        Host.Build(() =>
        {
            new GameObject("Stats").AddComponent<Stats>();
            BuildOnlineServices();
            panel = new GameObject("Login").AddComponent<SocialLogin>();
            panel.LoginText = new GameObject("LoginText").AddComponent<Text>();
            panel.AutoLogText = new GameObject("AutoLogText").AddComponent<Text>();
        });
        // No frame has run yet, so the panel still shows LOGIN; the sign-in happens in the
        // following Step.
        Assert.Equal("LOGIN", panel.LoginText.text);
        Host.Step(); // auto login, then the reports made at start
        Assert.True(SocialServices.IsInitialized());
        Assert.Equal(50, Social.ReportedProgress["CarrerStart"], 6);
        Assert.Equal(0.5, Social.ReportedProgress["Warlord"], 6);
        Assert.Equal(new long[] { 1 }, Social.ReportedScores["TotalKills"]);
        Assert.Equal(new long[] { 500 }, Social.ReportedScores["MetalCollected"]);
        Assert.Equal(new long[] { 0 }, Social.ReportedScores["MetalCollectedPerGame"]);

        // The Archer progress checked below comes from a piercing bullet hitting a target that
        // bounces bullets.
        TakeHits shield = Target(new Vector3(3, 0, 0), true);
        Fire<PiercingBullet>(shield.transform.position);
        Assert.Equal(100, Social.ReportedProgress["Archer"]); // GameAchievements

        // Deactivating and reactivating the panel makes it show texts that match the current
        // sign-in state.
        panel.gameObject.SetActive(false);
        panel.gameObject.SetActive(true);
        Assert.Equal("LOGOUT", panel.LoginText.text);
        Assert.Equal("AUTO LOGIN: ON", panel.AutoLogText.text);
        // Each click toggles the session. The first signs out, so the BigBecky kill that follows
        // is not sent. The second signs back in, after which the same kill is reported.
        panel.OnLogButtonClick();
        Assert.Equal("LOGIN", panel.LoginText.text);
        Stats.Instance.AddKill(Enemy.EnemiesTypes.BigBecky);
        Assert.False(Social.ReportedProgress.ContainsKey("BigBecky")); // signed out: not sent
        panel.OnLogButtonClick();
        Assert.Equal("LOGOUT", panel.LoginText.text);
        Stats.Instance.AddKill(Enemy.EnemiesTypes.BigBecky);
        Assert.True(Social.ReportedProgress.ContainsKey("BigBecky"));

        panel.OnAutoLogButtonClick();
        Assert.Equal("AUTO LOGIN: OFF", panel.AutoLogText.text);
        Assert.False(SocialServices.AutoLogin);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// StoryAchievements reports what the story holds when it is read. On the first read there is
    /// nothing for AllGold. Once the cheats unlock everything and Restart reads the story again,
    /// the gold, level and gun achievements reach full progress.
    /// </summary>
    [Fact]
    public void OnlineServices_StoryAchievementsReportUnlocksGoldAndPurchases()
    {
        Social.localUser.Authenticate(null);
        Host.Build(() =>
        {
            new GameObject("Stats").AddComponent<Stats>();
            BuildOnlineServices().AddComponent<StoryAchievements>();
            Scenes.BuildMainMenu();
        });
        var story = UnityEngine.Object.FindObjectOfType<InMenuStory>();
        Host.Step();
        Assert.False(Social.ReportedProgress.ContainsKey("AllGold"));

        story.UnlockAllLevels();
        story.UnlockAllGuns();
        story.Restart(); // the story is read again
        foreach (string name in new[] { "AllGold", "WorldSaver", "Laser", "HeavyWeapon" })
            Assert.Equal(100, Social.ReportedProgress[name]);

        // Adding 150 before the 150 purchase lets the buy succeed whatever metal was there. The
        // acid bullet then moves UpgradeMaster to at least 10 while Chemist stays at 0.
        story.MetalAvailable += 150;
        Assert.True(story.Buy("AcidBullet", 150));
        Assert.True(Social.ReportedProgress["UpgradeMaster"] >= 10);
        Assert.Equal(0, Social.ReportedProgress["Chemist"]);
        Assert.Empty(Host.Errors);
    }

    // The online services object of a scene, each achievement and board under its own name as id.
    private static GameObject BuildOnlineServices()
    {
        var go = new GameObject("OnlineServices");
        go.AddComponent<SocialServices>();
        // Every value of Achievements.Names gets an entry, and every value of Leaderboards.Names
        // does too below. Any achievement or board a test triggers therefore has an id equal to
        // its enum name, which is the key read from the Social reports.
        go.AddComponent<AchievementsConnection>().AchievementIds = Enum.GetValues(typeof(Achievements.Names))
            .Cast<Achievements.Names>()
            .Select(n => new AchievementsConnection.AchievementId { Name = n, AndroidId = n.ToString() }).ToArray();
        go.AddComponent<LeaderboardsConnection>().LeaderboardIds = Enum.GetValues(typeof(Leaderboards.Names))
            .Cast<Leaderboards.Names>()
            .Select(n => new LeaderboardsConnection.LeaderboardId { Name = n, AndroidId = n.ToString() }).ToArray();
        go.AddComponent<StatAchievements>();
        go.AddComponent<GameAchievements>();
        go.AddComponent<Leaderboards>();
        return go;
    }
}
