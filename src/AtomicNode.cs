/*
 * Fires one atomic bullet per use. The live step spends a round, spawns the bullet and locks
 * movement, and the launched step unlocks movement and retracts.
 */
using Assets.Props.Player;
using UnityEngine;

public class AtomicNode : ABigGun {
	public Transform Muzzle;
	public GameObject BulletPrefab;
	public float ExplodeAfter;
    

	protected override string DeployTrigger { get { return "TriggerAtomicNode"; } }

	protected override string FiringBool { get { return "FiringAtomicNode"; } }

	void AtomicNodeIsLive() {
		AudioController.Play("atomic_node");

		Rounds--;
		Instantiate(BulletPrefab, Muzzle.position, Muzzle.rotation);
		SpaceShip.Instance.CanInterruptBG = false;

		NotifyWeaponFired();
	}
	

	void AtomicNodeLaunched() {
		SpaceShip.Instance.CanInterruptBG = true;
		SpaceShip.Instance.RetractBigGun();
	}

	public override bool PlayerCanMove() {
		return SpaceShip.Instance.CanInterruptBG;
	}

	public override BigGunType BigGun {
		get { return BigGunType.ATOMIC_NODE; }
	}

	protected override void _doLoadUpgrades() {
		// Upgrades write the damage factor to the prefab, so every bomb created afterward uses it.
		BulletPrefab.GetComponent<TriggerExplosion>().DamageInBoomFactor = (float) Json["power"].Array[(int) Progression.Number].Number;
	}
}
