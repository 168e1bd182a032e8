/*
 * Rapid-fire weapon. While in use and ready, Update fires one pooled bullet, cycling through
 * FiringAngles, and a coroutine then blocks fire for 1/RateOfFire seconds. Running out of rounds
 * asks for a retract, and retracting stops the cooldown coroutine and blocks fire.
 */
using System.Collections;
using UnityEngine;

public class VulcainGun : ABigGun {
	public Transform BulletOrigin;
	public Transform Muzzle;
	public BulletPool BulletPool;
	private float _bulletDamageFactor;
	private bool _canFire;

	public float[] FiringAngles;
	private int _currentFiringAngleIndex;

	[HideInInspector]
	public float RateOfFire;

	protected override string DeployTrigger {
		get { return "TriggerVulcain"; }
	}

	protected override string FiringBool {
		get { return "FiringVulcain"; }
	}

	private void Start() {
		base.Start();
		_currentFiringAngleIndex = 0;
		// Three times the main cannon's rate: a cooldown of 0.3 gives 10 shots per second, one
		// every 0.1 s.
		RateOfFire = 3.0f / Assets.Props.Player.SpaceShip.Instance.CannonCooldown;
	}

	public override bool PlayerCanMove() {
		return true;
	}

	void VulcainIsLive() {
		_canFire = true;
		NotifyWeaponFired();
	}

	protected override void DoRetract() {
		StopAllCoroutines();
		_canFire = false;
	}

	void Update() {
		if (InUse && _canFire)
			Shoot();
	}

	private void Shoot() {
		if (Rounds <= 0) {
			Assets.Props.Player.SpaceShip.Instance.RetractBigGun();
			return;
		}

		Rounds--;
		AudioController.Play("vulcain");

		Bullet bullet = BulletPool.GetVulcainBullet();
		bullet.transform.position = Muzzle.position;
		bullet.transform.RotateAround(BulletOrigin.position, Vector3.forward, FiringAngles[_currentFiringAngleIndex]);
		bullet.gameObject.SetActive(true);
		// Set after enabling, because Bullet.OnEnable resets hit points from their initial value
		// times the bonus.
		bullet.HitPoints = _bulletDamageFactor;
		_currentFiringAngleIndex = (_currentFiringAngleIndex + 1) % FiringAngles.Length;

		StartCoroutine(DoFire());
	}

    private IEnumerator DoFire() {
		_canFire = false;

		yield return new WaitForSeconds(1/RateOfFire);

		_canFire = true;
	}

    public override BigGunType BigGun {
		get { return BigGunType.VULCAIN_GUN; }
	}

	protected override void _doLoadUpgrades() {
		_bulletDamageFactor = (float)Json["power"].Array[(int)Progression.Number].Number;
	}
}
