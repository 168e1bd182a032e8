using UnityEngine;

/// <summary>
/// Damage over time attached to a target.
/// </summary>
public class DOTEffect : MonoBehaviour
{
    public delegate void EnemyKilledByDOTEvent(string dotEffectName);
    public static event EnemyKilledByDOTEvent OnEnemyKilledByDOT;

    /// <summary>
    /// effectParameter is 0.2 for acid and 1 for napalm; its meaning is not settled yet.
    /// </summary>
    public static void ApplyDOT(string effectName, TakeHits target, float interval, float damage, float duration, float effectParameter, GameObject effectPrefab)
    {
    }

    public void StopDOT()
    {
    }
}
