/*
 * On hitting a target that survives, deals normal damage and adds a damage-over-time effect scaled
 * by the global hit bonus. A target that bounces bullets is touched, but the bullet loses nothing.
 */
using UnityEngine;

public class AcidBullet : Bullet {
	public const string EffectName = "Acid";
	public int Duration;
	public int Damage;
	public float Interval;
	public GameObject EffectPrefab;

	protected override float HitSomething(TakeHits something) {
		BounceIfNecessary(something);

		if (something.BounceBullets) {
            something.Touched(HitPoints);
			return 0;
		}

		float hit = something.Touched(HitPoints);

		if (something.HitPoints > 0)
			DOTEffect.ApplyDOT(EffectName, something, Interval, Damage * BonusHitFactor, Duration, 0.2f, EffectPrefab);
	    return hit;
	}
}
