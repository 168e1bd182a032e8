/*
 * Bullet whose hits on bullet-bouncing targets never call Touched, report zero damage and raise a
 * static shield-pierced event; other targets take HitPoints.
 */
using Assets.Scripts.MonoBehaviours.Props.Enemies.SpecAbilities;
using UnityEngine;

public class PiercingBullet : Bullet
{
    #region Damageable, etc
    public delegate void OnShieldPiercedHandler();

    public static event OnShieldPiercedHandler OnShieldPierced;

    protected override float HitSomething(TakeHits something)
    {
        if (something.BounceBullets && OnShieldPierced != null)
            OnShieldPierced();
        return something.BounceBullets ? 0 : something.Touched(HitPoints);
    }
    #endregion
}
