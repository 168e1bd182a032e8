/*
 * Continuous beam weapon. Once live it shows the beam, and each frame it drains fractional rounds
 * and builds up fractional damage. Whole damage points go to every enemy hit by a rightward
 * raycast from the muzzle. Retracting hides the beam and stops its sound.
 */
using UnityEngine;

public class Laser : ABigGun {
	public delegate void DamageDealtEvent(TakeHits thing, float dmg);

	public event DamageDealtEvent OnDamageDealt;
	
	public Transform Muzzle;
	public float CostPerSecond;
	public float DamagePerSecond;
	public GameObject LaserShotVisual;
	private GameObject _laserShotVisual;
	public GameObject LaserHitPrefab;
	float _floatRounds;
	float _floatDamages;


	protected override string DeployTrigger { get { return "TriggerLaser"; } }

	protected override string FiringBool { get { return "FiringLaser"; } }

    public delegate void DamageFrameEndedEvent();
	public event DamageFrameEndedEvent OnDamageFrameEnded;

    private void Start() {
		base.Start();
		_laserShotVisual = Instantiate(LaserShotVisual);
		_laserShotVisual.transform.parent = Muzzle;
		_laserShotVisual.transform.localPosition = Vector2.zero;
		_laserShotVisual.SetActive(false);
	}


	void Update() {
		if (!_laserShotVisual.activeSelf)
			return;

		float rounds = Time.deltaTime * CostPerSecond;
		// Retracts once fewer than one round would remain after this frame's cost. At a cost of 10
		// per second and 0.02 s per frame the cost is 0.2, so the beam stops below 1.2 rounds. The
		// code below still runs this frame.
		if (_floatRounds < rounds + 1f) {
			Assets.Props.Player.SpaceShip.Instance.RetractBigGun();
		}

		_floatRounds -= rounds;
		Rounds = (int) _floatRounds;

		_floatDamages += Time.deltaTime * DamagePerSecond;
		int damages = (int)_floatDamages;
		// Only whole points are dealt and the fraction carries over. At 25 per second and 0.02 s
		// frames, 0.5 builds up each frame, so 1 damage lands every second frame.
		_floatDamages -= damages;

		RaycastHit2D[] hits = Physics2D.RaycastAll(Muzzle.position, Vector2.right);
		foreach (var hit in hits) {
			if (hit.collider == null || hit.collider.tag != "enemy")
				continue;

			var thing = hit.collider.GetComponent<TakeHits>();
			if (thing == null)
				continue;

			float dmg = thing.Touched(damages);
			GameObject hitVisual = Instantiate(LaserHitPrefab);
			hitVisual.transform.position = thing.transform.position;

			if (OnDamageDealt != null)
				OnDamageDealt(thing, dmg);
		}

		if (OnDamageFrameEnded != null)
			OnDamageFrameEnded();
	}

	void LaserIsLive() {
		AudioController.Play("laser");

		_laserShotVisual.SetActive(true);
		_floatRounds = Rounds;
		_floatDamages = 0;

		NotifyWeaponFired();
	}

	protected override void DoRetract() {
		_laserShotVisual.SetActive(false);
		AudioController.Stop("laser");
	}

	public override bool PlayerCanMove() {
		return true;
	}

	public override BigGunType BigGun {
		get { return BigGunType.LASER; }
	}

	protected override void _doLoadUpgrades() {
		DamagePerSecond = (float) Json["power"].Array[(int) Progression.Number].Number;
	}
}
