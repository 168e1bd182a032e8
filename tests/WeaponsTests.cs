using System.Collections.Generic;
using System.Linq;
using Assets.Props.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WeaponsTests : GameTest
{
    private SpaceShip _ship;
    private MainBase _wall;

    // The game scene: the ship (ShipScene) with the example's weapons on it (every big gun and
    // special ability, off until equipped, and the bonus texts), the wall, and the story
    // that loads them.
    private void BuildGame(float shipY)
    {
        Host.Build(() =>
        {
            ShipScene.Build();
            _ship = ShipScene.Ship;
            _ship.transform.position = new Vector3(-7, shipY, 0);

            _wall = ShipScene.Wall;
            Scenes.BuildWeapons(_ship, null);
        });
        // The weapon buttons wake one second after the ship.
        Host.RunFor(1.1f);
    }

    // A Moskito at (x, y); speed 0 stands.
    private static Enemy MakeEnemy(float x, float y, float hitPoints, float speed = 0)
    {
        var go = new GameObject("Moskito", typeof(Rigidbody2D), typeof(BoxCollider2D)) { tag = "enemy" };
        go.transform.position = new Vector3(x, y, 0);
        go.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        var enemy = go.AddComponent<Enemy>();
        enemy.HitPointsFactor = hitPoints;
        enemy.ScreenTravelTimeFactor = speed;
        enemy.DamageToWall = 10;
        return enemy;
    }

    // The weapon key, as the player presses it: the ability when docked, the big gun otherwise.
    private void PressWeapon()
    {
        Input.PressButton("BlowAll");
        Host.Step();
        Input.ReleaseButton("BlowAll");
    }

    private T Deploy<T>(ABigGun.BigGunType bigGun, ASpecialAbility.SpecialAbilities ability) where T : AWeapon
    {
        _ship.EquipWeapons(bigGun, ability);
        Host.Step();
        PressWeapon();
        T weapon = _ship.GetComponent<T>();
        Assert.True(weapon.InUse);
        return weapon;
    }

    [Fact]
    public void SpecialAbilities()
    {
        BuildGame(-5);
        Assert.True(_ship.IsConnected);
        Enemy walker = MakeEnemy(-3, 0, 100, 1);

        // Blast: the debris lying on the floor is blown up into the enemy above it.
        var blast = Deploy<Blast>(ABigGun.BigGunType.NOTHING, ASpecialAbility.SpecialAbilities.BLAST);
        Assert.True(_ship.Animator.IsTriggerSet("TriggerBlast"));
        Object.Instantiate(ShipScene.GarbagePrefab<AmmoGarbage>("Scrap"), new Vector3(2, -4, 0), Quaternion.identity);
        Enemy above = MakeEnemy(2, -2, 20);
        Host.Step();
        _ship.SendMessage("BlastIsLoading");
        _ship.SendMessage("BlastIsLive");
        _ship.SendMessage("BlastLaunched");
        Assert.True(Host.RunUntil(() => above == null, 50));
        Assert.Equal(1, blast.Rounds);
        Assert.False(blast.InUse);

        // Time freeze: every living enemy stops for the power's time (4 s).
        Enemy[] frozen = null;
        SuperFreeze.FreezeEvent onFreeze = enemies => frozen = enemies;
        SuperFreeze.OnFreeze += onFreeze;
        var freeze = Deploy<SuperFreeze>(ABigGun.BigGunType.NOTHING, ASpecialAbility.SpecialAbilities.TIMEFREEZE);
        _ship.SendMessage("SpecialAbilityIsLive");
        SuperFreeze.OnFreeze -= onFreeze;
        Assert.Equal(new[] { walker }, frozen);
        Host.RunFor(3.9f);
        Assert.Equal(Vector2.zero, walker.GetComponent<Rigidbody2D>().velocity);
        Assert.True(freeze.InUse);
        Host.RunFor(0.2f);
        Assert.True(walker.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.Equal(1, freeze.Rounds);
        Assert.False(freeze.InUse);

        // Second wall: the walking enemy stops at it, off the main wall, for 8 s, then walks on.
        var secondWall = Deploy<SecondWall>(ABigGun.BigGunType.NOTHING, ASpecialAbility.SpecialAbilities.SECOND_WALL);
        _ship.SendMessage("SpecialAbilityIsLive");
        Host.RunFor(7.5f);
        Assert.InRange(walker.transform.position.x, -5.8f, -4.2f);
        Assert.True(secondWall.InUse);
        Assert.True(Host.RunUntil(() => walker == null, 200));
        Assert.Equal(90, _wall.Health);
        Assert.Equal(1, secondWall.Rounds);
        Assert.False(secondWall.InUse);

        // Napalm: once its cloud is loaded it burns the enemies in it and tells how many it had.
        Enemy burnt = MakeEnemy(0, 1, 100);
        Dictionary<Enemy.EnemiesTypes, int> tally = null;
        NapalmCloud.OnNapalmCloudEndedHandler onEnded = affected => tally = affected;
        var napalm = Deploy<NapalmShot>(ABigGun.BigGunType.NOTHING, ASpecialAbility.SpecialAbilities.NAPALM);
        _ship.SendMessage("SpecialAbilityIsLive");
        Host.Step();
        NapalmCloud.OnNapalmCloudEnded += onEnded;
        Object.FindObjectOfType<NapalmCloud>().SendMessage("CloudLoaded");
        Host.RunFor(1.9f);
        Assert.True(burnt.HitPoints < 100);
        Assert.True(napalm.InUse);
        Host.RunFor(0.2f);
        NapalmCloud.OnNapalmCloudEnded -= onEnded;
        Assert.Equal(1, tally[Enemy.EnemiesTypes.Moskito]);
        Assert.Equal(1, napalm.Rounds);
        Assert.False(napalm.InUse);

        // Jammer: the enemies are pushed toward mid-screen for the power's time (5 s).
        Enemy high = MakeEnemy(3, 3, 100, 1);
        var jammer = Deploy<Jammer>(ABigGun.BigGunType.NOTHING, ASpecialAbility.SpecialAbilities.JAMMER);
        _ship.SendMessage("SpecialAbilityIsLive");
        Host.RunFor(4.9f);
        Assert.InRange(high.transform.position.y, -0.1f, 0.1f);
        Assert.True(jammer.InUse);
        Host.RunFor(0.2f);
        Assert.Equal(1, jammer.Rounds);
        Assert.False(jammer.InUse);

        // With no rounds left, none deploys.
        foreach (var ability in new[] { ASpecialAbility.SpecialAbilities.BLAST, ASpecialAbility.SpecialAbilities.TIMEFREEZE, ASpecialAbility.SpecialAbilities.NAPALM, ASpecialAbility.SpecialAbilities.SECOND_WALL, ASpecialAbility.SpecialAbilities.JAMMER })
        {
            _ship.EquipWeapons(ABigGun.BigGunType.NOTHING, ability);
            _ship.CurrentSpecialAbility.Rounds = 0;
            AudioController.Played.Clear();
            PressWeapon();
            Assert.False(_ship.CurrentSpecialAbility.InUse);
            Assert.Contains("Ammo_Empty_01", AudioController.Played);
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BigGuns()
    {
        PlayerPrefs.SetString("Progression", "{\"vulcain_gun\": 2}"); // its power 1.5
        BuildGame(2);
        const ASpecialAbility.SpecialAbilities none = ASpecialAbility.SpecialAbilities.NOTHING;

        // Supershot: one shot from its event, into the enemy in its line; the ship holds still
        // until the shot is launched.
        Enemy target = MakeEnemy(0, 2, 10);
        var supershot = Deploy<Supershot>(ABigGun.BigGunType.SUPERSHOT, none);
        Assert.True(_ship.Animator.IsTriggerSet("TriggerSupershot"));
        _ship.SendMessage("SupershotIsLive");
        Assert.False(supershot.InUse);
        Assert.False(_ship.CanInterruptBG);
        _ship.SendMessage("SupershotLaunched");
        Assert.True(Host.RunUntil(() => target == null, 100));
        Assert.Equal(4, supershot.Rounds);

        // Vulcain: fires a spread of bullets with the power of its level from its event until its
        // rounds run out.
        target = MakeEnemy(0, 2, 100);
        var vulcain = Deploy<VulcainGun>(ABigGun.BigGunType.VULCAIN_GUN, none);
        _ship.SendMessage("VulcainIsLive");
        Host.Step();
        Assert.Equal(1.5f, Assert.Single(Object.FindObjectsOfType<Bullet>(), b => b.name.StartsWith("VulcainBullet")).HitPoints);
        Assert.True(Host.RunUntil(() => !vulcain.InUse, 100));
        Assert.Equal(0, vulcain.Rounds);
        Host.RunFor(0.5f);
        Assert.True(target.HitPoints < 100);

        // Laser: the beam burns what is in its line (20 a second) and spends its rounds by the
        // second (2 a second, until one would be left). A kill counts once toward its reward, even
        // when the beam's clip goes live twice.
        Enemy small = MakeEnemy(2, 2, 1);
        var laser = Deploy<Laser>(ABigGun.BigGunType.LASER, none);
        float hitPoints = target.HitPoints;
        _ship.SendMessage("LaserIsLive");
        _ship.SendMessage("LaserIsLive");
        Host.RunFor(0.9f);
        Assert.True(laser.InUse);
        Assert.True(Host.RunUntil(() => !laser.InUse, 10));
        Assert.Equal(0, laser.Rounds);
        Assert.InRange(hitPoints - target.HitPoints, 18, 20);
        Assert.True(small == null);
        Assert.Equal(laser.RewardRequirement - 1, laser.KillsRemaining);

        // Atomic node: the bomb leaves from its event and blows up the enemies around it.
        target = MakeEnemy(0, -2, 1);
        var atomic = Deploy<AtomicNode>(ABigGun.BigGunType.ATOMIC_NODE, none);
        _ship.SendMessage("AtomicNodeIsLive");
        Assert.False(_ship.CanInterruptBG);
        _ship.SendMessage("AtomicNodeLaunched");
        Assert.False(atomic.InUse);
        Assert.Equal(1, atomic.Rounds);
        Object.FindObjectOfType<AtomicBomb>().SendMessage("TriggerExplode");
        Host.Step();
        Assert.True(target == null);

        // Tesla: shocks every living enemy and freezes the survivors for a while; its ten kills
        // give a crate of big gun rounds (the other guns stopped counting 2 s after retracting).
        Host.RunFor(2.1f);
        Enemy[] swarm = Enumerable.Range(0, 10).Select(i => MakeEnemy(i - 4, -1, 1)).ToArray();
        Enemy big = MakeEnemy(3, 3, 100, 1);
        var tesla = Deploy<TeslaGun>(ABigGun.BigGunType.TESLA_GUN, none);
        _ship.SendMessage("TeslaIsLive");
        _ship.SendMessage("TeslaFired");
        Assert.False(tesla.InUse);
        Assert.Equal(2, tesla.Rounds);
        Assert.Equal(99, big.HitPoints);
        Host.Step();
        Assert.All(swarm, enemy => Assert.True(enemy == null));
        Assert.Equal(Vector2.zero, big.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(1, Object.FindObjectOfType<BigGunGarbage>().NbBigGunAmmo);
        Assert.Contains(Object.FindObjectsOfType<Text>(), text => text.text == "BIG GUN ROUNDS +1");
        Host.RunFor(1);
        Assert.True(big.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.Empty(Host.Errors);
    }
}
