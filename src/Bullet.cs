/*
 * Base projectile. On enable it restores its hit points scaled by the global bonus and sets its
 * velocity from a screen-crossing time. Each enemy hit subtracts the damage the subclass returns,
 * and at zero or below it spawns an explosion and is destroyed or disabled. On disable, a shot
 * counts as a hit or a miss in the stats.
 */
using UnityEngine;

public abstract class Bullet : MonoBehaviour {
	public delegate void DamageDealtEvent(TakeHits thing, float dmg);
	public delegate void BounceEvent();

	public event DamageDealtEvent OnDamageDealt;
	public event BounceEvent OnBounce;

	public GameObject ExplosionAnimation;
	public Vector2 ScreenTravelTime;
	public float HitPoints;
	public static int Idc;
	public int Id;

	private float _initialHitPoints;
	private bool _ready;
	private bool _hasBeenShot;

	static public float BonusHitFactor = 1;

	[Tooltip("If true, the gameobject will be destroyed when out of hitpoints. Otherwise, it will only be disabled. Set this to false if the projectile is used in a pool")]
	public bool DestroyWhenExplode;

	private int _nbHits;

	Vector3 BulletVelocity {
		get {
			var widthOfView = Camera.main.orthographicSize * Camera.main.aspect * 2.0f;
			var heightOfView = Camera.main.orthographicSize * 2.0f;
			// Travel time is the seconds needed to cross the visible view. Orthographic size 5 at
			// aspect 2 gives a width of 20, so ScreenTravelTime.x 2 means 10 units per second. A
			// zero time means no motion on that axis.
			return transform.rotation * new Vector2(ScreenTravelTime.x == 0 ? 0 : widthOfView/ScreenTravelTime.x, ScreenTravelTime.y == 0 ? 0 : heightOfView/ScreenTravelTime.y);
		}
	}


	protected void Awake () {
		_initialHitPoints = HitPoints;
		_ready = false;
	}

	protected void OnEnable () {
		HitPoints = _initialHitPoints * BonusHitFactor;
		_nbHits = 0;
		RecomputeVelocity();
		_hasBeenShot = false;

		// The first enable after Awake counts as not shot, so a pooled bullet disabled at creation
		// is neither heard nor counted. Later enables play the cannon sound and count.
		if (!_ready) {
			_ready = true;
		} else {
			_hasBeenShot = true;
			AudioController.Play("tir_main_cannon");
		}
	}

	protected void RecomputeVelocity() {
		GetComponent<Rigidbody2D>().velocity = BulletVelocity;
	}

	private void OnTriggerEnter2D(Collider2D coll) {
		// Other colliders that are not enemies subtract nothing, so they end the bullet only if
		// its hit points are already at or below 0.
		if (coll.tag == "Player" || coll.tag == "laser" || coll.tag == "bound" || coll.tag == "ammunition" || coll.tag == "handle")
			return;

		float dmg = 0;
		if (coll.tag == "enemy") {
			_nbHits++;
			TakeHits something = coll.GetComponent<TakeHits>();
			dmg = HitSomething(something);

			if (OnDamageDealt != null)
				OnDamageDealt(something, dmg);
		}
		HitPoints -= dmg;
	
		if (HitPoints > 0)
			return;

		BulletDestroyed();
		GameObject explosion = Instantiate(ExplosionAnimation);
		explosion.transform.position = transform.position;

		if (DestroyWhenExplode)
			Destroy(gameObject);
		else
			gameObject.SetActive(false);
	}

	protected virtual void BulletDestroyed() {}

	protected void BounceIfNecessary(TakeHits something) {
		if (!something.BounceBullets)
			return;

		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		Vector3 diff = transform.position - something.transform.position;
		var angle = Vector2.Angle(Vector2.right, diff);
		if (diff.y < 0)
			angle *= -1;

		transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
		GetComponent<Rigidbody2D>().velocity = BulletVelocity;

		if (OnBounce != null)
			OnBounce();
	}

	protected abstract float HitSomething(TakeHits something);

	public void OnDisable() {
		if (!_hasBeenShot)
			return;

        if (_nbHits > 0)
			Stats.Instance.AddHit();
        else
			Stats.Instance.AddMiss();
    }
}
