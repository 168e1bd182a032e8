using UnityEngine;

public class TriggerExplosion : MonoBehaviour
{
    // A field so that a value set on a prefab is copied to its instances.
    public float DamageInBoomFactor;

    public void Boom()
    {
    }

    /// <summary>
    /// onExploded gets the number of enemies the explosion touched.
    /// </summary>
    public void Explode(System.Action<int> onExploded)
    {
    }
}
