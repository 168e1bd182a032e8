/*
 * Drives the garbage and recycling side of the game through the engine host. Each test builds a
 * scene inside Host.Build, advances frames with Host.Step, RunFor and RunUntil, and feeds input
 * through the Input setters. It then checks ammo, metal, bullet types, big-gun rounds and bonus
 * texts. ShipScene keeps the ship's parts in static fields so tests can reach them after the
 * build, and Kill, Target and BonusGiver make enemies and the bonus display. Every test ends by
 * asserting that Host.Errors is empty.
 */
using System.Linq;
using Assets.Input;
using Assets.Props.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The ship's objects as the game scene holds them (the example's ship, recycler, pool and wall),
// for any test that needs the player's ship. Call inside Host.Build. The ship stands at x = -7,
// with 20 rounds and its handle on it; with the default camera it docks at y = -4.
// The in-game story applies the saved upgrades at start (level 0: a metal per 10 scraps,
// capacity 100, a shot every 0.25 s, vacuum strength 25).
public static class ShipScene
{
    /// <summary>
    /// Static so tests can read them after Host.Build returns; each Build call overwrites them, and
    /// nothing clears them between tests.
    /// </summary>
    public static SpaceShip Ship;
    public static BulletPool Pool;
    public static Recycler Recycler;
    public static SpaceShipHandle Handle;
    public static RotatingGravity Vacuum;
    public static MainBase Wall;

    public static void Build()
    {
        new GameObject("Stats").AddComponent<Stats>();
        new GameObject("Story").AddComponent<InGameStory>();
        new GameObject("Input").AddComponent<AutoInput>();
        new GameObject("Smoke").AddComponent<SmokeGenerator>();
        Vacuum = new GameObject("Vacuum").AddComponent<RotatingGravity>();

        // BuildShip supplies the recycler and bullet pool read below; the tests' touches move the
        // ship only vertically from this x = -7 start.
        Ship = Scenes.BuildShip(null);
        Ship.transform.position = new Vector3(-7, 2, 0);
        Recycler = Ship.Recycler;
        // Set inside the build, so the ship begins with the 20 rounds that every test's ammo
        // arithmetic counts from.
        Recycler.InitialAmmo = 20;
        Pool = Ship.BulletPool;
        Handle = new GameObject("Handle").AddComponent<SpaceShipHandle>();
        // With worldPositionStays false the handle keeps its local position, so it sits on the
        // ship's origin and moves with it.
        Handle.transform.SetParent(Ship.transform, false);
        Handle.Player = Ship;
        Wall = Scenes.BuildWall(null);
    }

    // A garbage prefab as an exploding enemy holds it: a small falling piece.
    public static GameObject GarbagePrefab<T>(string name) where T : AGarbage
    {
        // CreatePrefab makes a template; tests either Instantiate it or hand it to an enemy's
        // Pieces array to be spawned on death.
        GameObject piece = GameObject.CreatePrefab(name, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(T));
        piece.tag = "ammunition";
        piece.GetComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
        return piece;
    }

    // A touch for one frame at the screen point of world height y (default camera).
    public static void Touch(float y)
    {
        // Maps world height to screen height as (y + 5) / 10, so the view spans y -5 to 5: y = 1
        // gives 0.6 of Screen.height, and y = -5 gives the bottom edge where the ship docks. The
        // button is released at the same point after one step, so the touch lasts one frame.
        Input.SetMouseButton(0, true, new Vector3(100, (y + 5) / 10 * Screen.height, 0));
        Host.Step();
        Input.SetMouseButton(0, false, Input.mousePosition);
    }
}

public class GarbageTests : GameTest
{
    [Fact]
    public void TheShip()
    {
        Text counter = null;
        WeaponsAmmoGauge gauge = null;
        AnimateBase animateBase = null;
        PlayerPrefs.SetString("Progression", "{\"rate_of_fire\": 2, \"ammo_capacity\": 1}");
        Host.Build(() =>
        {
            ShipScene.Build();
            var counterUI = new GameObject("AmmoCounter", typeof(Text), typeof(Animator)).AddComponent<AmmoCounterUI>();
            counterUI.WarnSprite = new GameObject("Warn");
            counterUI.WarnAtPctEmpty = 0.1f;
            counterUI.TextWhenEmpty = "EMPTY";
            counter = counterUI.GetComponent<Text>();
            gauge = new GameObject("Gauge").AddComponent<WeaponsAmmoGauge>();
            gauge.GaugePanel = new GameObject("Panel", typeof(RectTransform)).GetComponent<RectTransform>();
            gauge.BigGunAmmoFill = new GameObject("BigGunFill").AddComponent<Image>();
            gauge.SpecialAbilityAmmoFill = new GameObject("SpecialFill").AddComponent<Image>();
            gauge.AmmoTypeImage = new GameObject("AmmoType").AddComponent<Toggle>();
            animateBase = new GameObject("AnimateBase").AddComponent<AnimateBase>();
            animateBase.Base = new GameObject("Base");
            animateBase.Base.SetActive(false);
        });
        SpaceShip ship = ShipScene.Ship;
        Host.Step();
        // With rate_of_fire 2 the cooldown is 1/6 s, against 0.25 s at level 0, and ammo_capacity
        // 1 raises the capacity from 100 to 130.
        Assert.Equal(1 / 6f, ship.CannonCooldown, 4);
        Assert.Equal(130, ShipScene.Recycler.AmmoCapacity);
        // Base is inactive, yet it is expected to have an Animator after the first step.
        Assert.NotNull(animateBase.Base.GetComponent<Animator>());

        // A touch moves the ship to its height; the vertical axis moves it on.
        ShipScene.Touch(1);
        // A single frame of touch is enough: the ship already stands at the touched height of 1.
        Assert.Equal(1, ship.transform.position.y, 3);
        Input.SetAxis("Vertical", 1);
        Host.RunFor(0.1f);
        Input.SetAxis("Vertical", 0);
        Assert.True(ship.transform.position.y > 1.5f);

        // Held fire shoots from the pool once per cooldown.
        Input.PressButton("Fire");
        // With a shot at once and then one every 1/6 s, 0.3 s of fire gives shots near 0 s and
        // 0.167 s. That makes two bullets and 20 - 2 = 18 rounds.
        Host.RunFor(0.3f);
        Input.ReleaseButton("Fire");
        Host.Step();
        Assert.Equal(18, ShipScene.Recycler.Ammo);
        Assert.Equal(2, Object.FindObjectsOfType<Bullet>().Length);
        Assert.Equal("18", counter.text);
        // No big gun is equipped, so its fill stays 0 and the gauge panel stays hidden.
        Assert.Equal(0, gauge.BigGunAmmoFill.fillAmount);
        Assert.False(gauge.GaugePanel.gameObject.activeSelf);

        // Docking at the bottom starts the vacuum, which reloads from the garbage lying there.
        GameObject piece = Object.Instantiate(ShipScene.GarbagePrefab<AmmoGarbage>("Scrap"), new Vector3(0, -4, 0), Quaternion.identity);
        piece.GetComponent<AmmoGarbage>().NbAmmo = 7;
        ShipScene.Touch(-5);
        Host.Step();
        Assert.True(ship.IsConnected);
        Assert.True(ship.VacuumSprite.activeSelf);
        Assert.True(gauge.AmmoTypeImage.isOn);
        // RunUntil steps until the condition holds, with a limit of 200 here, and returns whether
        // it held; the assertion fails if the piece is never collected.
        Assert.True(Host.RunUntil(() => piece == null, 200));
        Assert.Equal(25, ShipScene.Recycler.Ammo);
        Assert.Equal("25", counter.text);

        // A docked ship does not fire; with infinite ammo, fired shots cost nothing.
        Input.PressButton("Fire");
        // Fire held while docked leaves the 25 rounds untouched.
        Host.Step();
        Assert.Equal(25, ShipScene.Recycler.Ammo);
        // The cheat acts from its creation. Touching at y = 2 undocks the ship and turns the
        // vacuum off, and 0.3 s of fire then still leaves 25 rounds.
        new GameObject("Cheat").AddComponent<SetInfiniteAmmo>();
        ShipScene.Touch(2);
        Assert.False(ship.VacuumSprite.activeSelf);
        Host.RunFor(0.3f);
        Assert.Equal(25, ShipScene.Recycler.Ammo);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RecyclingAndSupplyTrucks()
    {
        SpecialBulletDrop drop = null;
        Host.Build(() =>
        {
            ShipScene.Build();
            // At y = -5 the ship starts docked, which the assertion after one step confirms.
            ShipScene.Ship.transform.position = new Vector3(-7, -5, 0);
            drop = new GameObject("Drop").AddComponent<SpecialBulletDrop>();
            drop.TruckPrefab = GameObject.CreatePrefab("Truck", typeof(Rigidbody2D));
            var truck = drop.TruckPrefab.AddComponent<Truck>();
            // The truck comes in at speed -10 and leaves at +10 between x -12 and 12. Its crate
            // anchor sits two levels down, under a Sprite child, and the truck starts at (10, -4).
            truck.SpeedComingIn = -10;
            truck.SpeedGoingOut = 10;
            truck.BoundLeft = -12;
            truck.BoundRight = 12;
            var anchor = new GameObject("CrateAnchor");
            anchor.transform.SetParent(new GameObject("Sprite").transform);
            anchor.transform.parent.SetParent(drop.TruckPrefab.transform);
            drop.TruckPrefab.transform.position = new Vector3(10, -4, 0);
            GameObject acid = GameObject.CreatePrefab("AcidCrate", typeof(BoxCollider2D));
            acid.AddComponent<BulletCrate>().BulletType = BulletPool.BulletType.Acid;
            GameObject regular = GameObject.CreatePrefab("RegularCrate", typeof(BoxCollider2D));
            regular.AddComponent<BulletCrate>().BulletType = BulletPool.BulletType.Regular;
            // One crate per bullet type; later code reaches these entries by type through
            // CrateInfos.
            drop.CrateInfosArray = new[] {
                new SpecialBulletDrop.CrateInfo { BulletName = "RegularBullet", BulletType = BulletPool.BulletType.Regular, CratePrefab = regular },
                new SpecialBulletDrop.CrateInfo { BulletName = "AcidBullet", BulletType = BulletPool.BulletType.Acid, CratePrefab = acid } };
        });
        Host.Step();
        Assert.True(ShipScene.Ship.IsConnected);

        // A killed enemy's garbage falls, is vacuumed into the docked ship and recycled: its ammo,
        // and a metal each time the scraps pass the batch size, doubled with the premium recycler.
        GameObject scrap = ShipScene.GarbagePrefab<AmmoGarbage>("Scrap");
        // The first piece takes the rounds to 20 + 10 = 30 and metal to 1. With the premium
        // recycler the second adds 2 metal, making 3, and the rounds reach 40.
        scrap.GetComponent<AmmoGarbage>().NbAmmo = 10;
        scrap.GetComponent<AmmoGarbage>().NbMetalFragment = 7;
        Kill(1, scrap);
        var piece = Object.FindObjectOfType<AmmoGarbage>();
        Host.Step();
        // One step after the kill at y = 1 the piece has already started falling toward the docked
        // ship.
        Assert.True(piece.transform.position.y < 1);
        Assert.True(Host.RunUntil(() => piece == null, 200));
        Assert.Equal(30, ShipScene.Recycler.Ammo);
        Assert.Equal(1, Recycler.MetalRecycled);
        Story.Instance.HasPremiumRecycler = true;
        Kill(1, scrap);
        piece = Object.FindObjectOfType<AmmoGarbage>();
        Assert.True(Host.RunUntil(() => piece == null, 200));
        Assert.Equal(40, ShipScene.Recycler.Ammo);
        Assert.Equal(3, Recycler.MetalRecycled);
        // Stats counts the same 3 metal.
        Assert.Equal(3, Stats.Instance.GetMetalCount(true));

        // A supply truck brings its crate to the docked ship: the bullets switch to its type until
        // its rounds are spent.
        drop.CrateInfos[BulletPool.BulletType.Acid].Rounds = 2;
        drop.ForceDropType = BulletPool.BulletType.Acid;
        drop.ForceDrop = true;
        Assert.True(Host.RunUntil(() => ShipScene.Ship.CurrentBulletType == BulletPool.BulletType.Acid, 200));
        Assert.Equal(42, ShipScene.Recycler.Ammo);
        Truck truckOnScreen = Object.FindObjectOfType<Truck>();
        Assert.True(truckOnScreen.GetComponent<Rigidbody2D>().velocity.x > 0);
        Assert.True(Host.RunUntil(() => truckOnScreen == null, 200));

        // Undocked at y = 0, the ship spends the 2 acid rounds in 0.3 s of fire, after which its
        // bullets are Regular again.
        ShipScene.Touch(0);
        Input.PressButton("Fire");
        Host.Step();
        Assert.Equal(BulletPool.BulletType.Acid, ShipScene.Ship.CurrentBulletType);
        Host.RunFor(0.3f);
        Input.ReleaseButton("Fire");
        Assert.Equal(BulletPool.BulletType.Regular, ShipScene.Ship.CurrentBulletType);

        // Run dry, the ship gets a truck of regular ammo; docked, it takes the crate's rounds.
        Host.Step();
        Input.PressButton("Fire");
        // Fire is held until the recycler is empty, with a limit of 1000 steps. Docking then
        // brings a truck whose crate is Regular and refills the rounds to 30.
        Assert.True(Host.RunUntil(() => ShipScene.Recycler.Ammo == 0, 1000));
        Input.ReleaseButton("Fire");
        ShipScene.Touch(-5);
        Assert.True(Host.RunUntil(() => Object.FindObjectOfType<BulletCrate>() != null, 200));
        Assert.Equal(BulletPool.BulletType.Regular, Object.FindObjectOfType<BulletCrate>().BulletType);
        Assert.True(Host.RunUntil(() => ShipScene.Recycler.Ammo > 0, 200));
        Assert.Equal(30, ShipScene.Recycler.Ammo); // the story's rounds for the regular crate
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ABigGunCrateReloadsTheEquippedBigGun()
    {
        // The static selection and a saved supershot level of 1 are set before the build; the
        // equipped gun then holds 5 rounds.
        ABigGun.SelectedBigGun = ABigGun.BigGunType.SUPERSHOT;
        PlayerPrefs.SetString("Progression", "{\"supershot\": 1}");
        Host.Build(() =>
        {
            ShipScene.Build();
            Scenes.BuildWeapons(ShipScene.Ship, null);
        });
        var gun = ShipScene.Ship.GetComponent<Supershot>();
        var giver = Object.FindObjectOfType<ActionBonusGiver>();
        Host.RunFor(1.1f);
        Assert.Same(gun, ShipScene.Ship.CurrentBigGun);
        Assert.Equal(5, gun.Rounds);

        // Two supershots from the animation's events, then a kill streak gives the reward crate.
        for (int shot = 0; shot < 2; shot++)
        {
            Input.PressButton("BlowAll");
            Host.Step();
            gun.SendMessage("SupershotIsLive");
            gun.SendMessage("SupershotLaunched");
        }
        Assert.Equal(3, gun.Rounds);
        // Ten kills at once make a streak whose reward is the +2 rounds crate. Vacuumed at the
        // dock, it brings the gun from 3 back to 5 rounds.
        Kill(10);
        Assert.Contains("BIG GUN ROUNDS +2", giver.TextParent.GetComponentsInChildren<Text>().Select(t => t.text));

        // The crate falls and the docked ship vacuums it.
        ShipScene.Touch(-5);
        // AllGarbages is static and empties once the crate is collected.
        Assert.True(Host.RunUntil(() => AGarbage.AllGarbages.Count == 0, 200));
        Assert.Equal(5, gun.Rounds);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ABossWeaponRecycledIsUnlockedOrRaisedAndEquipped()
    {
        Host.Build(() =>
        {
            ShipScene.Build();
            ShipScene.Ship.transform.position = new Vector3(-7, -5, 0);
            Scenes.BuildWeapons(ShipScene.Ship, null);
        });
        var gun = ShipScene.Ship.GetComponent<Supershot>();
        Host.Step();
        // Nothing is equipped before the boss weapon is picked up.
        Assert.Null(ShipScene.Ship.CurrentBigGun);

        GameObject bossWeapon = ShipScene.GarbagePrefab<BossGarbage>("BossWeapon");
        // WeaponName matches the big gun's name. The dropped instance serves as
        // BossGarbage.Instance until the vacuum takes it.
        bossWeapon.GetComponent<BossGarbage>().WeaponName = "SUPERSHOT";
        GameObject dropped = Object.Instantiate(bossWeapon, new Vector3(3, 0, 0), Quaternion.identity);
        Assert.Same(dropped.GetComponent<BossGarbage>(), BossGarbage.Instance);
        Assert.True(Host.RunUntil(() => BossGarbage.Instance == null, 200));
        Assert.Same(gun, ShipScene.Ship.CurrentBigGun);
        // The first pickup unlocks the gun at level 1 with 5 rounds and equips it.
        Assert.Equal(1, Story.Instance.Progression["supershot"].Number);
        Assert.Equal(5, gun.Rounds);

        // A second drop with UpgradeLevel 1 raises supershot to level 2 and the rounds to 8. The
        // saved progression is compared with its spaces stripped, so JSON spacing does not matter.
        bossWeapon.GetComponent<BossGarbage>().UpgradeLevel = 1;
        Object.Instantiate(bossWeapon, new Vector3(3, 0, 0), Quaternion.identity);
        Assert.True(Host.RunUntil(() => BossGarbage.Instance == null, 200));
        Assert.Equal(8, gun.Rounds);
        Assert.Contains("\"supershot\":2", PlayerPrefs.GetString("Progression", "").Replace(" ", ""));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void InGameBonusesForABouncedBulletKillAndForKillStreaks()
    {
        ActionBonusGiver giver = null;
        TakeHits target = null;
        Host.Build(() =>
        {
            new GameObject("Stats").AddComponent<Stats>();
            giver = BonusGiver();
            // A bullet fired at 45 degrees bounces off the shield straight back, away from it.
            TakeHits shield = Target("Shield", 3, 100);
            shield.BounceBullets = true;
            shield.transform.position = new Vector3(3, 3, 0);
            // A HitPointsFactor of 1 lets one bullet kill the target, where the shield has 100.
            target = Target("Target", -3, 1);
            target.transform.position = new Vector3(-3, -3, 0);
            var bullet = new GameObject("Bullet", typeof(Rigidbody2D), typeof(BoxCollider2D)).AddComponent<RegularBullet>();
            bullet.transform.rotation = Quaternion.AngleAxis(45, Vector3.forward);
            bullet.GetComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
            bullet.ScreenTravelTime = new Vector2(1, 0);
            bullet.HitPoints = 1;
            bullet.ExplosionAnimation = GameObject.CreatePrefab("Explosion");
        });
        // The single bonus text comes from the bounce kill.
        Assert.True(Host.RunUntil(() => target == null, 100));
        Text bonus = Assert.Single(giver.TextParent.GetComponentsInChildren<Text>());
        Assert.EndsWith("BOUNCEKILL", bonus.text);

        // Kills each within a second of the last: 5 make a massacre, 10 an extermination.
        for (int kill = 0; kill < 8; kill++)
        {
            Kill(1);
            Host.RunFor(kill == 3 ? 1.1f : 0.5f);
        }
        // Four kills before the pause and four after give no streak bonus yet.
        Assert.Single(giver.TextParent.GetComponentsInChildren<Text>());
        Kill(6);
        Assert.Equal(new[] { bonus.text, "MASSACRE", "EXTERMINATION" }, giver.TextParent.GetComponentsInChildren<Text>().Select(t => t.text));
        // The stats count each of the three bonuses once.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "BOUNCEKILL", "MASSACRE", "EXTERMINATION" }.Select(Stats.Instance.GetInGameBonusCount));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WithRotationReloadTheVacuumRunsWhileTheDockedShipIsTilted()
    {
        Host.Build(() =>
        {
            // With rotation reload on, an upright docked ship does not vacuum, so the piece at x =
            // 0 stays put for a second.
            new GameObject("GameMode").AddComponent<Assets.Props.Init.GameMode>().ParamUseRotationReload = true;
            ShipScene.Build();
            ShipScene.Ship.transform.position = new Vector3(-7, -5, 0);
        });
        GameObject piece = Object.Instantiate(ShipScene.GarbagePrefab<AmmoGarbage>("Scrap"), new Vector3(0, -4, 0), Quaternion.identity);
        Host.RunFor(1);
        Assert.True(ShipScene.Ship.IsConnected);
        Assert.Equal(0, piece.transform.position.x);

        // A tilt of (-0.8, -0.6) starts the vacuum. Back upright at (0, -1), the vacuum stops and
        // one tilt is counted.
        Input.acceleration = new Vector3(-0.8f, -0.6f, 0);
        Host.Step();
        Assert.True(ShipScene.Ship.VacuumSprite.activeSelf);
        Assert.True(Host.RunUntil(() => piece == null, 100));
        Input.acceleration = new Vector3(0, -1, 0);
        Host.Step();
        Assert.False(ShipScene.Ship.VacuumSprite.activeSelf);
        Assert.Equal(1, Stats.Instance.GetTiltsCount());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BlastThrowsTheGarbageAtTheEnemiesOutOfTheVacuumForAWhile()
    {
        TakeHits enemy = null;
        Host.Build(() =>
        {
            ShipScene.Build();
            ShipScene.Ship.transform.position = new Vector3(-7, -5, 0);
            enemy = Target("Enemy", 2.5f, 100);
            // The enemy at (2.5, -1), with a 4 by 4 box, covers the floor between the ship and the
            // right side, where the blast throws garbage.
            enemy.transform.position += new Vector3(0, -1, 0);
            enemy.GetComponent<BoxCollider2D>().size = new Vector2(4, 4);
        });
        GameObject scrap = ShipScene.GarbagePrefab<AmmoGarbage>("Scrap");
        scrap.GetComponent<AmmoGarbage>().NbAmmo = 1;
        // NoVaccumForSeconds(1) keeps this scrap out of the vacuum for its first second.
        Object.Instantiate(scrap, new Vector3(0, -4, 0), Quaternion.identity).GetComponent<AGarbage>().NoVaccumForSeconds(1);
        Host.Step();
        int allCollected = 0;
        // The collected event is static, so the handler is removed at the end to keep it out of
        // later tests.
        AGarbage.AllGarbageCollectedEvent count = () => allCollected++;
        AGarbage.OnAllGarbageCollected += count;

        GameObject debris = GameObject.CreatePrefab("Debris");
        GameObject piece = ShipScene.GarbagePrefab<AmmoGarbage>("BlastScrap");
        piece.GetComponent<AmmoGarbage>().NbAmmo = 1;
        // The blast prefab holds its garbage as children of a debris object.
        piece.transform.SetParent(debris.transform);
        var blast = GameObject.CreatePrefab("Blast").AddComponent<BlastAction>();
        blast.BlastAmmoPrefab = debris;
        // The throw angles bound where the garbage flies. Each hit costs the enemy 5 of its 100
        // hit points, so 90 means two hits.
        blast.LeftAngle = 60;
        blast.RightAngle = 30;
        Object.Instantiate(blast).HitPointsPerGarbage = 5;
        Host.RunFor(1);
        Assert.Equal(90, enemy.HitPoints);
        Assert.Equal(2, AGarbage.NB_AMMO_INSTANCES);
        // After 4.5 s both garbages still exist. The vacuum then takes them, giving 20 + 1 + 1 =
        // 22 rounds, and the all-collected event fires once.
        Host.RunFor(3.5f);
        Assert.Equal(2, AGarbage.AllGarbages.Count);
        Assert.True(Host.RunUntil(() => AGarbage.AllGarbages.Count == 0, 100));
        Assert.Equal(22, ShipScene.Recycler.Ammo);
        Assert.Equal(0, AGarbage.NB_AMMO_INSTANCES);
        Assert.Equal(1, allCollected);
        AGarbage.OnAllGarbageCollected -= count;
        Assert.Empty(Host.Errors);
    }

    private static TakeHits Target(string name, float x, float hitPoints)
    {
        // The enemy tag and a collider make the object hittable, and HitPointsFactor sets how much
        // it takes.
        var enemy = new GameObject(name, typeof(BoxCollider2D)) { tag = "enemy" }.AddComponent<TakeHits>();
        enemy.transform.position = new Vector3(x, 0, 0);
        enemy.HitPointsFactor = hitPoints;
        return enemy;
    }

    // Kills n enemies where they stand, as the guns would; each bursts into the pieces given.
    private static void Kill(int n, params GameObject[] pieces)
    {
        for (int i = 0; i < n; i++)
        {
            var enemy = new GameObject("Moskito", typeof(BoxCollider2D)) { tag = "enemy" }.AddComponent<ExplodingPiecesEnemy>();
            enemy.transform.position = new Vector3(3, 1, 0);
            enemy.Pieces = pieces;
            enemy.Explosion = GameObject.CreatePrefab("Explosion");
            // One hit point and Touched(1) kill the enemy at once at (3, 1), so its pieces fall
            // from there.
            enemy.HitPoints = 1;
            enemy.Touched(1);
        }
    }

    private static ActionBonusGiver BonusGiver()
    {
        var giver = new GameObject("BonusGiver").AddComponent<ActionBonusGiver>();
        // Each bonus becomes a Text under TextParent, which the tests read back.
        giver.BonusTextPrefab = GameObject.CreatePrefab("BonusText", typeof(Text));
        giver.TextParent = new GameObject("Texts").transform;
        return giver;
    }
}
