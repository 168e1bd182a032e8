using UnityEngine;

/// <summary>
/// Hurts every living enemy within Radius of it by DamageInBoomFactor Moskito hit points.
/// </summary>
public class TriggerExplosion : MonoBehaviour
{
    // A field so that a value set on a prefab is copied to its instances.
    public float DamageInBoomFactor;
    public float Radius;

    public void Boom()
    {
        Explode(null);
    }

    /// <summary>
    /// onExploded gets the number of enemies the explosion touched.
    /// </summary>
    public void Explode(System.Action<int> onExploded)
    {
        int nbTouched = 0;
        foreach (var enemy in Enemy.GetAllLivingEnemies())
        {
            if (((Vector2)(enemy.transform.position - transform.position)).magnitude > Radius)
            {
                continue;
            }
            enemy.Touched(DamageInBoomFactor * TakeHits.MoskitoHitPoints);
            nbTouched++;
        }

        if (onExploded != null)
        {
            onExploded(nbTouched);
        }
    }
}
