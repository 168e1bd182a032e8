/*
 * Projectile that deals no contact damage. It can be halted in place, shakes the screen and spawns
 * a flare, and explodes through its TriggerExplosion component.
 */
using UnityEngine;

public class AtomicBomb : Bullet {
	public GameObject BlastFlarePrefab;

	public void StopMe() {
		ScreenTravelTime.x = 0;
		RecomputeVelocity();
	}

	public void StartBlast() {
		ScreenShake.Instance.SetShake(0.6f, 3.5f);
		Instantiate(BlastFlarePrefab);
	}

	protected override float HitSomething(TakeHits something) {
		return 0;
	}

	public void TriggerExplode() {
		GetComponent<TriggerExplosion>().Boom();
	}
}
