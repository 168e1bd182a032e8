/*
 * Bullet that explodes on destruction. Hits on targets that bounce bullets still call Touched but
 * report zero damage. Destruction runs the attached TriggerExplosion and passes the number of
 * enemies caught to a static event.
 */
using Assets.Scripts.MonoBehaviours.Props.GameSystem;
using UnityEngine;

public class ExplosiveBullet : Bullet
{
    #region Definition
    private TriggerExplosion _explosion;

    public delegate void ExplosionZoneDamageHandler(int nbEnemiesTouched);

    public static event ExplosionZoneDamageHandler OnExplosion;

    private void Start()
    {
        _explosion = GetComponent<TriggerExplosion>();
    }
    #endregion

    #region CollisionManagement
    protected override float HitSomething(TakeHits something)
    {
        BounceIfNecessary(something);

        if (something.BounceBullets)
        {
            something.Touched(HitPoints);
            return 0;
        }

        return something.Touched(HitPoints);
    }

    protected override void BulletDestroyed()
    {
        // The multiplication writes back into the component's field, so the scaled factor stays on
        // it after this call.
        _explosion.DamageInBoomFactor *= BonusHitFactor;
        _explosion.Explode(nbEnemiesTouched =>
                               {
                                   if (OnExplosion != null)
                                       OnExplosion(nbEnemiesTouched);
                               });
    }
    #endregion
}
