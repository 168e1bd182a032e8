/*
 * Fires one heavy bullet per use. The live step spends a round, spawns the bullet at the muzzle,
 * blocks movement and asks for a retract, and the launched step allows movement again. Upgrades
 * set the bullet prefab's hit points, from which each hit's damage is subtracted.
 */
using Assets.Props.Player;
using UnityEngine;

public class Supershot : ABigGun {
	public GameObject SuperShotBulletPrefab;
	public Transform Muzzle;

	protected override string DeployTrigger {get {return "TriggerSupershot";}}

	protected override string FiringBool { get { return "FiringSupershot"; } }

    public override bool PlayerCanMove() {
		return SpaceShip.Instance.CanInterruptBG;
	}

	void SupershotIsLive() {
		Rounds--;

		AudioController.Play("supershot");

		SpaceShip.Instance.CanInterruptBG = false;

		var bullet = Instantiate(SuperShotBulletPrefab);
		bullet.transform.position = Muzzle.position;

		NotifyWeaponFired();

		SpaceShip.Instance.RetractBigGun();
	}

	void SupershotLaunched() {
		SpaceShip.Instance.CanInterruptBG = true;
	}

	public override BigGunType BigGun {
		get { return BigGunType.SUPERSHOT; }
	}

	protected override void _doLoadUpgrades() {
		SuperShotBulletPrefab.GetComponent<Bullet>().HitPoints = (float) Json["power"].Array[(int) Progression.Number].Number;
	}
}
