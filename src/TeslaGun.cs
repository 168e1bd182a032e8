/*
 * Zaps every living enemy at once for ShockDamageFactor times the base mosquito hit points and
 * shows a hit effect on each. Then it freezes all enemies for FreezeTime seconds. Movement is
 * blocked only while the gun is in use.
 */
using System.Collections;
using UnityEngine;

public class TeslaGun : ABigGun {
	public delegate void DamageDealtEvent(TakeHits thing, float dmg);

	public event DamageDealtEvent OnDamageDealt;

	public GameObject HitPrefab;
	public float ShockDamageFactor;
	public float FreezeTime;

	protected override string DeployTrigger { get { return "TriggerTesla"; } }

	protected override string FiringBool { get { return "FiringTesla"; } }

	void TeslaIsLive() {
		Rounds--;
		NotifyWeaponFired();

		AudioController.Play("tesla_gun");

		foreach (var enemy in Enemy.GetAllLivingEnemies()) {
			GameObject hit = Instantiate(HitPrefab);
			// A random spin of up to 180 degrees about the view axis, so repeated effects look
			// different.
			hit.transform.Rotate(Vector3.forward, Random.value * 180);
			float dmg = enemy.Touched(ShockDamageFactor * TakeHits.MoskitoHitPoints);

			if (OnDamageDealt != null)
				OnDamageDealt(enemy, dmg);

			// On a killed enemy the effect stays at its position for 1 second. A survivor carries
			// it as a child for 2 seconds.
			if (enemy.HitPoints <= 0) {
				hit.transform.position = enemy.transform.position;
				Destroy(hit, 1);
			} else {
				hit.transform.parent = enemy.transform;
				hit.transform.localPosition = Vector3.zero;
				Destroy(hit, 2);
			}
		}

		StartCoroutine(FreezeAndGo());
	}

	void TeslaFired() {
		Assets.Props.Player.SpaceShip.Instance.RetractBigGun();
	}

	IEnumerator FreezeAndGo() {
		Enemy.FreezeAllEnemies();

		yield return new WaitForSeconds(FreezeTime);

		Enemy.UnFreezeAllEnemies();
	}

	public override bool PlayerCanMove() {
		return !InUse;
	}

	public override BigGunType BigGun {
		get { return BigGunType.TESLA_GUN; }
	}

	protected override void _doLoadUpgrades() {
		ShockDamageFactor = (float) Json["power"].Array[(int) Progression.Number].Number;
	}
}
