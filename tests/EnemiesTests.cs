/*
 * Tests enemies inside a small level scene. BuildLevel lays out stats, gravity, a four-puff smoke
 * pool, the wall, the ship and a root for spawns, and its optional callback adds more objects
 * within the same build. Spawner hangs a spawner under that root with a vertical band at x = 8,
 * EnemyPrefab makes a configured enemy prefab, Place instantiates one and FireOne shoots a single
 * bullet of a chosen type. Kills are counted through the static Enemy.OnEnemyKilled hook, which
 * the constructor sets and Dispose clears. Static explosion and damage-over-time events are
 * subscribed only for the length of one check.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Props.Enemies.GreenCell;
using Assets.Props.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class EnemiesTests : GameTest
{
    private YAMGEnemiesSpawn _spawns;
    private SpaceShip _ship;
    /// <summary>
    /// Raised by Enemy.OnEnemyKilled; an enemy that reaches the wall does not raise it.
    /// </summary>
    private int _kills;

    public EnemiesTests()
    {
        // Static hooks left by the objects of other tests, which a restart does not destroy.
        Enemy.OnEnemyKilled = () => _kills++;
        // Also static, so it is set again here whatever an earlier test left in it.
        Bullet.BonusHitFactor = 1;
    }

    public override void Dispose()
    {
        // The hook holds a lambda bound to this test's counter, so it is cleared before the next
        // test builds its own.
        Enemy.OnEnemyKilled = null;
        base.Dispose();
    }

    // What a level scene holds: stats, the smoke pool, the wall, the ship and the spawns.
    private void BuildLevel(Action more = null)
    {
        Host.Build(() =>
        {
            new GameObject("Stats").AddComponent<Stats>();
            new GameObject("Gravity").AddComponent<RotatingGravity>();
            var smoke = new GameObject("Smoke").AddComponent<SmokeGenerator>();
            smoke.OneSmokePrefab = GameObject.CreatePrefab("Puff", typeof(SpriteRenderer), typeof(Smoke));
            smoke.OneSmokePrefab.SetActive(false);
            smoke.OneSmokePrefab.GetComponent<Smoke>().PuffDuration = 0.5f;
            smoke.SmokeSprites = new[] { new Sprite("smoke") };
            smoke.SmokePoolSize = 4;
            Scenes.BuildWall(null);
            _ship = Ship();
            _spawns = new GameObject("Spawns").AddComponent<YAMGEnemiesSpawn>();
            // Extra objects are created inside Host.Build, together with the rest of the scene.
            more?.Invoke();
        });
    }

    /// <summary>
    /// Both bounds stand at x = 8, and lowY and highY give the band; the tests address a spawner by
    /// the name given here when calling SpawnEnemies.
    /// </summary>
    private T Spawner<T>(string name, float lowY, float highY, params GameObject[] items) where T : Spawn
    {
        var spawner = new GameObject(name).AddComponent<T>();
        spawner.transform.parent = _spawns.transform;
        spawner.LowerBound = new GameObject("Low");
        spawner.LowerBound.transform.position = new Vector3(8, lowY);
        spawner.UpperBound = new GameObject("Up");
        spawner.UpperBound.transform.position = new Vector3(8, highY);
        spawner.Items = items;
        return spawner;
    }

    private static GameObject EnemyPrefab<T>(string name, Enemy.EnemiesTypes type, float hitPoints, float speed) where T : Enemy
    {
        var prefab = GameObject.CreatePrefab(name, typeof(BoxCollider2D), typeof(Animator), typeof(T));
        prefab.tag = "enemy";
        var enemy = prefab.GetComponent<T>();
        enemy.Type = type;
        enemy.HitPointsFactor = hitPoints;
        enemy.ScreenTravelTimeFactor = speed;
        // Each enemy that reaches the wall takes 10 from it, e.g. 100 becomes 90.
        enemy.DamageToWall = 10;
        // Exploding enemies get the same scrap prefab twice as pieces, so one kill leaves two
        // AmmoGarbage objects and one Explosion clone.
        if (enemy is ExplodingPiecesEnemy exploding)
        {
            var piece = GameObject.CreatePrefab("Scrap", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AmmoGarbage));
            piece.tag = "ammunition";
            exploding.Pieces = new[] { piece, piece };
            exploding.Explosion = GameObject.CreatePrefab("Explosion");
        }
        return prefab;
    }

    // The example's ship, undocked at the left, firing along y = 0 from its pool; its acid and
    // explosive bullets set to burn and blow up.
    private static SpaceShip Ship()
    {
        var ship = Scenes.BuildShip(null);
        ship.transform.position = new Vector3(-7, 0);
        // Holding the firing area fires every 0.2 s.
        ship.CannonCooldown = 0.2f;
        var acid = ship.BulletPool.AcidBulletPrefab.GetComponent<AcidBullet>();
        // Acid does 1 damage every 0.5 s for 3 s.
        acid.Damage = 1;
        acid.Interval = 0.5f;
        acid.Duration = 3;
        acid.EffectPrefab = GameObject.CreatePrefab("AcidDrip");
        // Explosive bullets blow up with radius 2; an enemy hit directly at (2, 0) with 10 hit
        // points ends at 7, while those at (2.5, ±1), about 1.1 away, end at 8, and the one at (2,
        // 4), 4 away, keeps 10.
        var explosion = ship.BulletPool.ExplosiveBulletPrefab.AddComponent<TriggerExplosion>();
        explosion.Radius = 2;
        explosion.DamageInBoomFactor = 2;
        return ship;
    }

    private static void FireOne(SpaceShip ship, BulletPool.BulletType type)
    {
        ship.CurrentBulletType = type;
        // Pressing and releasing at once fires a single bullet of the chosen type.
        ship.FiringAreaPressed();
        ship.FiringAreaReleased();
    }

    private static Enemy Place(GameObject prefab, float x, float y)
    {
        return Object.Instantiate(prefab, new Vector3(x, y), Quaternion.identity).GetComponent<Enemy>();
    }

    [Fact]
    public void EnemiesFightBackAndDie()
    {
        BuildLevel(() => Spawner<Spawn>("Moskito", 0, 0, EnemyPrefab<ExplodingPiecesEnemy>("Moskito", Enemy.EnemiesTypes.Moskito, 3, 1)));
        Host.Step();

        _spawns.SpawnEnemies("Moskito", 1, 0, 0);
        var moskito = Object.FindObjectOfType<ExplodingPiecesEnemy>();
        Host.RunFor(0.5f);
        // A Moskito crosses the screen's 17.8 units in MoskitoTravelTime seconds.
        Assert.Equal(8 - 0.5f * 17.78f / Enemy.MoskitoTravelTime, moskito.transform.position.x, 1);
        Assert.Equal(1, Enemy.NbEnemiesAlive);

        // Fire is held until the Moskito is destroyed.
        _ship.FiringAreaPressed();
        Assert.True(Host.RunUntil(() => moskito == null, 200));
        _ship.FiringAreaReleased();
        Assert.Equal(1, _kills);
        Assert.Equal(1, Stats.Instance.GetKillCount(Enemy.EnemiesTypes.Moskito));
        Assert.Equal(2, Object.FindObjectsOfType<AmmoGarbage>().Length);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        // One puff is taken from the pool of four for the kill.
        Assert.Single(Object.FindObjectsOfType<Smoke>());

        // The next one, once the bullets have flown by, reaches the wall, hits it and goes, uncounted.
        Host.RunFor(1.2f);
        Assert.Empty(Object.FindObjectsOfType<Smoke>()); // the puff is put away for the pool
        _spawns.SpawnEnemies("Moskito", 1, 0, 0);
        Assert.True(Host.RunUntil(() => Enemy.NbEnemiesAlive == 0, 1000));
        Host.Step();
        Assert.Empty(Object.FindObjectsOfType<Enemy>());
        // 100 - 10 from the second Moskito; _kills and the kill count stay at 1.
        Assert.Equal(90, MainBase.Instance.Health);
        Assert.Equal(1, _kills);
        Assert.Equal(1, Stats.Instance.GetKillCount());

        // Brought to exactly zero, then hit again in the same frame: a LittleGirl dies and explodes once.
        var girl = Place(EnemyPrefab<LittleGirl>("LittleGirl", Enemy.EnemiesTypes.LittleGirl, 2, 0), 2, 0);
        var boom = girl.gameObject.AddComponent<TriggerExplosion>();
        boom.Radius = 1;
        boom.DamageInBoomFactor = 1;
        var near = Place(EnemyPrefab<ExplodingPiecesEnemy>("Target", Enemy.EnemiesTypes.Moskito, 3, 0), 2.5f, 0);
        Host.Step();
        // The first touch takes 2 of 2 hit points; the second lands at zero. The target, 0.5 away
        // inside radius 1, loses only 1 of its 3, so the explosion happened once.
        girl.Touched(2);
        girl.Touched(1);
        Assert.Equal(2, near.HitPoints);
        Assert.Equal(2, _kills);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AnExplosiveBulletsExplosionReportsTheEnemiesItTouched()
    {
        BuildLevel();
        var target = EnemyPrefab<ExplodingPiecesEnemy>("Target", Enemy.EnemiesTypes.Moskito, 10, 0);
        var near = new[] { Place(target, 2, 0), Place(target, 2.5f, 1), Place(target, 2.5f, -1) };
        var far = Place(target, 2, 4);
        Host.Step();

        // -1 marks no report yet, so a report of 0 would still end the wait.
        int reported = -1;
        ExplosiveBullet.ExplosionZoneDamageHandler report = n => reported = n;
        ExplosiveBullet.OnExplosion += report;
        FireOne(_ship, BulletPool.BulletType.Explosive);
        Host.RunUntil(() => reported >= 0, 100);
        // The event is static, so the handler is removed before anything is asserted.
        ExplosiveBullet.OnExplosion -= report;

        Assert.Equal(3, reported);
        Assert.Equal(new[] { 7f, 8f, 8f }, near.Select(e => e.HitPoints));
        Assert.Equal(10, far.HitPoints);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AcidDamageOverTimeKillsAndIsReported()
    {
        BuildLevel();
        var target = Place(EnemyPrefab<ExplodingPiecesEnemy>("Target", Enemy.EnemiesTypes.Moskito, 5, 0), 2, 0);
        Host.Step();

        string killedBy = null;
        DOTEffect.EnemyKilledByDOTEvent report = name => killedBy = name;
        DOTEffect.OnEnemyKilledByDOT += report;
        // A second acid hit refreshes the effect; it does not add one.
        FireOne(_ship, BulletPool.BulletType.Acid);
        Host.RunFor(0.2f);
        FireOne(_ship, BulletPool.BulletType.Acid);
        // 5 hit points brought down to 3 by acid ticks.
        Host.RunUntil(() => target.HitPoints <= 3, 100);
        Assert.Single(target.GetComponents<DOTEffect>());
        Assert.Equal(3, target.HitPoints);

        Assert.True(Host.RunUntil(() => target == null, 200));
        // Removed before the asserts, the event being static.
        DOTEffect.OnEnemyKilledByDOT -= report;
        Assert.Equal("Acid", killedBy);
        // A damage-over-time kill is counted like any other.
        Assert.Equal(1, _kills);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AGreenCellSplitsThroughItsSpawner()
    {
        // Assigned inside the build callback and used afterwards by Place.
        GameObject cell = null;
        BuildLevel(() =>
        {
            cell = EnemyPrefab<GreenCell>("GreenCell", Enemy.EnemiesTypes.GreenCell, 3, 2);
            // One duplication step, at 0.5.
            cell.GetComponent<GreenCell>().DuplicateSteps = new[] { 0.5f };
            Spawner<GreenCellSpawner>("GreenCell", -3, 3, cell);
        });
        Host.Step();

        // A cell not made by the spawner is replaced by one from it.
        Place(cell, 8, 0);
        Host.Step(2);
        var parent = Assert.Single(Object.FindObjectsOfType<GreenCell>());
        // Moved back to (8, 0) so the children's positions can be checked from a known point.
        parent.transform.position = new Vector3(8, 0);

        // Three cells: the parent and its two children.
        Assert.True(Host.RunUntil(() => Object.FindObjectsOfType<GreenCell>().Length == 3, 500));
        Assert.True(parent.GetComponent<Animator>().IsTriggerSet("Duplicate"));
        var children = Object.FindObjectsOfType<GreenCell>().Where(c => c != parent).OrderBy(c => c.transform.position.y).ToArray();
        // One third of the smaller viewport gap to the band's edges (0.3): 1.78 units left, 1 up or down.
        Assert.InRange(children[0].transform.position.x, parent.transform.position.x - 1.8f, parent.transform.position.x - 1.75f);
        Assert.Equal(-1, children[0].transform.position.y, 1);
        Assert.Equal(1, children[1].transform.position.y, 1);
        Host.Step(2);
        // Two steps later every cell moves left.
        Assert.All(Object.FindObjectsOfType<GreenCell>(), c => Assert.True(c.GetComponent<Rigidbody2D>().velocity.x < 0));
        Assert.Empty(Host.Errors);
    }

    private GameObject SpiderMamaPrefab()
    {
        var mama = EnemyPrefab<SpiderMama>("SpiderMama", Enemy.EnemiesTypes.SpiderMama, 10, 0);
        var spider = mama.GetComponent<SpiderMama>();
        // The critical zone sits 2 units above the mama; the laser later stands exactly there.
        var critical = new GameObject("CriticalZone", typeof(BoxCollider2D), typeof(DestroyTrigger));
        critical.transform.parent = mama.transform;
        critical.transform.localPosition = new Vector3(0, 2);
        spider.BabiesCenter = new GameObject("Center").transform;
        spider.BabiesCenter.parent = mama.transform;
        spider.BabiesMaxRadius = 2;
        spider.CriticalExplosion = GameObject.CreatePrefab("CriticalExplosion", typeof(Rigidbody2D), typeof(CriticalExplosion));
        spider.CriticalExplosion.GetComponent<CriticalExplosion>().ScreenTravelTimeFactor = 1;
        // Three babies at small offsets around the mama, each deploying at speed 10.
        spider.Babies = new[] { new Vector3(0.5f, 0), new Vector3(-0.5f, 0.5f), new Vector3(0, -0.5f) }.Select(at =>
        {
            var baby = EnemyPrefab<SpiderBaby>("SpiderBaby", Enemy.EnemiesTypes.SpiderBaby, 1, 0);
            baby.transform.parent = mama.transform;
            baby.transform.localPosition = at;
            baby.GetComponent<SpiderBaby>().DeploySpeed = 10;
            return baby;
        }).ToArray();
        return mama;
    }

    [Fact]
    public void ASpiderMamaReleasesHerBabiesUnlessKilledByACriticalHit()
    {
        Spawn spawner = null;
        BuildLevel(() => spawner = Spawner<SpiderMamaSpawner>("SpiderMama", -2, 2, SpiderMamaPrefab()));
        Host.Step();

        _spawns.SpawnEnemies("SpiderMama", 2, 0, 0);
        Host.Step();
        var mamas = Object.FindObjectsOfType<SpiderMama>();
        // Two mamas spawned at once, both within -1..1 on y.
        Assert.All(mamas, m => Assert.InRange(m.transform.position.y, -1, 1));
        Assert.Equal(2, Enemy.NbEnemiesAlive);

        mamas[0].Touched(mamas[0].HitPoints);
        Host.RunFor(0.5f);
        var babies = Object.FindObjectsOfType<SpiderBaby>();
        Assert.Equal(3, babies.Length);
        // Released babies are reparented to the spawner and spread out up to BabiesMaxRadius (2)
        // from their center.
        Assert.All(babies, b => Assert.Same(spawner.transform, b.transform.parent));
        Assert.All(babies, b => Assert.InRange((b.transform.position - b.CenterPosition).magnitude, 1.19f, 2.01f));

        // A laser through the critical zone kills the other at once, babies and all.
        var laser = new GameObject("Laser", typeof(BoxCollider2D));
        laser.tag = "laser";
        laser.transform.position = mamas[1].transform.position + new Vector3(0, 2);
        Host.Step(2);
        // The critical hit destroys the second mama while the baby count stays at 3, so she
        // released none; both mamas count as kills and one as perfect.
        Assert.True(mamas[1] == null);
        Assert.Equal(3, Object.FindObjectsOfType<SpiderBaby>().Length);
        Assert.Equal(2, Stats.Instance.GetKillCount(Enemy.EnemiesTypes.SpiderMama));
        Assert.Equal(1, Stats.Instance.GetSpiderMamaPerfectCount());
        var explosion = Object.FindObjectOfType<CriticalExplosion>();
        // The critical explosion moves left.
        Assert.True(explosion.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheBossAttacksTheWallAndDropsItsWeapon()
    {
        Image gauge = null;
        GameObject panel = null;
        BuildLevel(() =>
        {
            var gaugeUpdater = new GameObject("BossGauge").AddComponent<BossGaugeUpdater>();
            panel = gaugeUpdater.UIPanel = new GameObject("Panel");
            gauge = gaugeUpdater.GaugeImage = new GameObject("Gauge").AddComponent<Image>();
        });
        // Hit-points factor 20, so touching it for 5 leaves a gauge fill of 15 / 20 = 0.75.
        var prefab = EnemyPrefab<Moskitor>("Moskitor", Enemy.EnemiesTypes.Moskitor, 20, 4);
        var boss = prefab.GetComponent<Moskitor>();
        boss.AttackInterval = 1;
        boss.BossGarbagePrefab = GameObject.CreatePrefab("BossCrate", typeof(BossGarbage));
        var weapon = boss.BossGarbagePrefab.GetComponent<BossGarbage>();
        weapon.WeaponName = "TESLA_GUN";
        weapon.UpgradeLevel = 2;
        boss = (Moskitor)Place(prefab, 5, 0);
        Host.Step();
        Assert.True(panel.activeSelf);

        boss.Touched(5);
        Assert.Equal(0.75f, gauge.fillAmount);
        Assert.True(Host.RunUntil(() => boss.CurrentBehaviour == ABoss.State.AttackingWall, 500));
        // It hits the wall every AttackInterval: at once, then after 1 and 2 seconds.
        Host.RunFor(2.1f);
        // Three hits of 10: 100 - 30 = 70.
        Assert.Equal(70, MainBase.Instance.Health, 0);
        Assert.Equal(Vector2.zero, boss.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(1, Enemy.NbEnemiesAlive);

        boss.Touched(boss.HitPoints);
        // Killing the boss hides the gauge panel and leaves its weapon and upgrade level in
        // BossGarbage.Instance.
        Assert.False(panel.activeSelf);
        Assert.Equal("TESLA_GUN", BossGarbage.Instance.WeaponName);
        Assert.Equal(2, BossGarbage.Instance.UpgradeLevel);
        Assert.Equal(1, Stats.Instance.GetKillCount(Enemy.EnemiesTypes.Moskitor));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Waves()
    {
        // A downloaded file takes the place of the built-in level of that name.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "main_wall_1.json"),
            "[{\"enemy\": \"Moskito.1\", \"start\": 0, \"end\": 3, \"quantity\": 2}," +
            " {\"enemy\": \"Narval.0\", \"start\": 0, \"end\": 1, \"quantity\": 4}," +
            " {\"enemy\": \"Moskito.0.Line\", \"start\": 2, \"end\": 2, \"quantity\": 0}]");
        Image timeline = null;
        Text levelInfo = null, levelName = null;
        ToktokSpawner toktoks = null;
        bool empty = false;
        BuildLevel(() =>
        {
            var step = new GameObject("Step").AddComponent<SetSpawnersLevel>();
            step.LevelName = "main_wall_1";
            step.AtEnable = true;
            var line = GameObject.CreatePrefab("Line");
            _spawns.PatternPrefabs = new[] { line };
            foreach (var y in new[] { 1, -1 })
            {
                var at = new GameObject("At").transform;
                at.position = new Vector3(8, y);
                at.SetParent(line.transform);
            }
            Spawner<Spawn>("Moskito", -3, 3, EnemyPrefab<ExplodingPiecesEnemy>("Moskito", Enemy.EnemiesTypes.Moskito, 1, 0),
                EnemyPrefab<ExplodingPiecesEnemy>("Moskito", Enemy.EnemiesTypes.Moskito, 2, 0));
            Spawner<NarvalSpawner>("Narval", -3, 3, EnemyPrefab<Narval>("Narval", Enemy.EnemiesTypes.Narval, 1, 0));
            timeline = new GameObject("Timeline").AddComponent<Image>();
            timeline.gameObject.AddComponent<Timeline>();
            toktoks = Spawner<ToktokSpawner>("Toktok", -3, 3, EnemyPrefab<ExplodingPiecesEnemy>("Toktok", Enemy.EnemiesTypes.Toktok, 1, 0));
            toktoks.MinSpacePct = 0.3f;
            new GameObject("Story").AddComponent<InGameStory>();
            var intro = new GameObject("Intro", typeof(Animator)).AddComponent<LevelIntroPanel>();
            levelInfo = intro.LevelInfoText = new GameObject("Info").AddComponent<Text>();
            levelName = intro.LevelNameText = new GameObject("Name").AddComponent<Text>();
        });
        _spawns.OnSpawnsEmpty += () => empty = true;
        Host.RunFor(0.9f);
        Assert.Equal("MAIN WALL / LEVEL 1", levelInfo.text);
        Assert.Equal("First Contact", levelName.text);
        var intro = GameObject.Find("Intro");
        Assert.True(intro.GetComponent<Animator>().IsTriggerSet("Go"));
        // Its animation over, the panel is switched off and goes (and stops listening to the story).
        intro.SetActive(false);
        Host.Step();
        Assert.True(intro == null);
        // TotalTime is the latest end of the file's waves, 3.
        Assert.Equal(3, _spawns.TotalTime);
        // The narvals change row at each one: 10% then 90% of the band.
        Assert.Equal(new[] { -2.4f, 2.4f, -2.4f, 2.4f }, Object.FindObjectsOfType<Narval>().Select(n => (float)Math.Round(n.transform.position.y, 1)));

        // Stopped for a second, the waves resume where they were.
        new GameObject("Stop").AddComponent<StartOrStopSpawners>().WorkStepIn();
        Host.RunFor(1);
        // Only the four Narvals are alive while the spawners are stopped.
        Assert.Equal(4, Enemy.NbEnemiesAlive);
        var resume = new GameObject("Resume").AddComponent<StartOrStopSpawners>();
        resume.StartSpawns = true;
        resume.WorkStepIn();
        Host.RunFor(0.2f);
        var moskito = Assert.Single(Object.FindObjectsOfType<ExplodingPiecesEnemy>(), e => e.Type == Enemy.EnemiesTypes.Moskito);
        // Moskito.1 takes the second prefab, whose hit-points factor is 2.
        Assert.Equal(1, moskito.Level);
        Assert.Equal(2, moskito.HitPoints);

        Host.RunFor(1.5f);
        var pattern = Object.FindObjectsOfType<ExplodingPiecesEnemy>().Where(e => e.Level == 0 && e.Type == Enemy.EnemiesTypes.Moskito);
        // The Line pattern wave places its level-0 Moskitos at the pattern's two points, y = -1
        // and 1; 8 alive is 4 Narvals, 1 + 1 Moskitos and these 2.
        Assert.Equal(new[] { -1f, 1f }, pattern.Select(e => e.transform.position.y).OrderBy(y => y));
        Assert.Equal(8, Enemy.NbEnemiesAlive);
        Assert.Equal(Time.time / 3, timeline.fillAmount, 1);

        Assert.False(empty);
        // Cancelling raises OnSpawnsEmpty by the next step.
        _spawns.CancelAndKillSpawns();
        Host.Step();
        Assert.True(empty);

        // An enemy switched on where a bullet stands starts with its full hit points before the hit.
        var bullet = new GameObject("Bullet", typeof(Rigidbody2D), typeof(BoxCollider2D)).AddComponent<RegularBullet>();
        bullet.transform.position = new Vector3(8, 1);
        bullet.HitPoints = 1;
        bullet.ExplosionAnimation = GameObject.CreatePrefab("Explosion");
        _spawns.SpawnEnemies("Moskito.1.Line", 0, 0.1f, 0.1f);
        Host.RunFor(0.2f);
        // Both level-1 Moskitos have 2 hit points; the one switched on at y = 1, where the bullet
        // stands, drops to 1.
        Assert.Equal(new[] { 2f, 1f }, Object.FindObjectsOfType<Enemy>().OrderBy(e => e.transform.position.y).Select(e => e.HitPoints));

        // The built-in level: its Toktoks are spread out, at least 30% of the band apart.
        var builtIn = new GameObject("Step").AddComponent<SetSpawnersLevel>();
        builtIn.LevelName = "main_wall_2";
        builtIn.ReloadLevel = true;
        builtIn.WorkStepIn();
        // The built-in main_wall_2 lasts 40.
        Assert.Equal(40, _spawns.TotalTime);
        var ys = toktoks.GetComponentsInChildren<Enemy>(true).Select(t => t.transform.position.y).ToArray();
        Assert.Equal(4, ys.Length);
        // Neighbouring Toktoks are at least 1.8 apart, 30% of the 6-unit band.
        Assert.All(ys.Skip(1).Zip(ys), pair => Assert.True(Math.Abs(pair.First - pair.Second) >= 1.8f));
        Assert.Empty(Host.Errors);
    }
}
