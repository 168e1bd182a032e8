/*
 * Tracks hit points for destructible objects. Touched subtracts damage, runs the touched hook, and
 * raises the global and per-object events with the absorbed amount. It then dies at zero and
 * pushes the object along x. Subclasses customise _doTouched and _doDie.
 */
using UnityEngine;

public class TakeHits : MonoBehaviour
{
    public float HitPointsFactor;
    public bool BounceBullets;
    public float HitPoints;

    public delegate void TouchedEvent(float damage, bool wasKilled);
    public static readonly int MoskitoHitPoints = 1;

    public static event TouchedEvent OnAnyEnemyTouched;
    public event TouchedEvent OnTouched;
    
    protected virtual void Start()
    {
        HitPoints = MaxHitPoints();
    }

    protected float MaxHitPoints()
    {
        return HitPointsFactor*MoskitoHitPoints;
    }

    public  float Touched(float damage)
    {
        if(HitPoints <= 0)
        {
            return 0;
        }

        // Absorbed damage is capped at the remaining health. An object with 3 HP hit for 5 absorbs
        // 3, drops to -2 and dies; hit for 1, it absorbs 1.
        float absorbedDamage = (HitPoints - damage) > 0 ? damage: HitPoints;
        
        HitPoints -= damage;

        _doTouched();        
        bool wasKilled = HitPoints <= 0;
        
        if (OnAnyEnemyTouched != null && !BounceBullets)
        {
            OnAnyEnemyTouched(absorbedDamage, wasKilled);
        }

        if (OnTouched != null)
        {
            OnTouched(absorbedDamage, wasKilled);
        }

        if (wasKilled)
        {
            _doDie();
        }

        Kickback(absorbedDamage);

        return absorbedDamage;
    }

    public void Kickback(float strength)
    {
        // The push scales with the share of maximum health lost: HitPointsFactor 10 and 1 damage
        // move the object 0.02 units.
        float pushDistance = (strength/HitPointsFactor)/5;
        transform.position += new Vector3(pushDistance, 0, 0);
    }

    protected virtual void _doDie()
    {
        Destroy(gameObject);
    }

    protected virtual void _doTouched()
    {
        AudioController.Play("shield");
    }
}
