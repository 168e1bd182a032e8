/*
 * Bullet variant that applies a kickback of Strength to what it hits and raises a static event on
 * every hit.
 */
using UnityEngine;
using Assets.Scripts.MonoBehaviours.Props.Enemies.SpecAbilities;
using Assets.Scripts.MonoBehaviours.Props.GameSystem;

public class DumDumBullet : Bullet
{
    #region Damageable, etc
    public int Strength;

    public delegate void OnEnemyKickedBackHandler();

    public static event OnEnemyKickedBackHandler OnEnemyKickedBack;

    protected override float HitSomething(TakeHits something)
    {
        BounceIfNecessary(something);

        // When the target bounces bullets, the Enemy found in its parents is also kicked back, on
        // top of the target's own kickback below.
        if (something.BounceBullets)
            something.GetComponentInParent<Enemy>().Kickback(Strength);

        float damageDone = something.Touched(HitPoints);
        something.Kickback(Strength);

        if (OnEnemyKickedBack != null)
            OnEnemyKickedBack();

        return damageDone;
    }
    #endregion

}
