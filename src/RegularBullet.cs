/*
 * Plain bullet: runs the bounce check and applies HitPoints to every target, but reports zero
 * damage when the target bounces bullets.
 */
using Assets.Scripts.MonoBehaviours.Props.Enemies.SpecAbilities;
using UnityEngine;

public class RegularBullet : Bullet
{
    #region CollisionManagement
    protected override float HitSomething(TakeHits something)
    {
        BounceIfNecessary(something);
        if (!something.BounceBullets)
            return something.Touched(HitPoints);
        something.Touched(HitPoints);
        return 0;
    }
    #endregion
}
