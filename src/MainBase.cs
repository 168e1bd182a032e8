using UnityEngine;

/// <summary>
/// The wall the player defends: enemies that reach it take its health down from 100, and the
/// tech crew repairs it by RegenOverTime per second while it still stands.
/// </summary>
public class MainBase : MonoBehaviour
{
    public static MainBase Instance { get; private set; }

    /// <summary>
    /// Shield left at the end of the game, in percent.
    /// </summary>
    public static float FinalBaseHealth { get; set; }

    public WallDamage WallDamage;

    public float RegenOverTime { get; set; }

    public float Health { get; private set; }

    void Awake()
    {
        Instance = this;
        Health = 100;
    }

    void Update()
    {
        // A fallen wall is not repaired.
        if (Health <= 0 || Health >= 100) return;
        SetHealth(Health + RegenOverTime * Time.deltaTime);
    }

    public void Damage(float amount)
    {
        Stats.Instance.AddWallDamage(Mathf.RoundToInt(amount));
        SetHealth(Health - amount);
    }

    private void SetHealth(float health)
    {
        Health = Mathf.Clamp(health, 0, 100);
        // Rounded up, so only a wall at 0 shows as fallen.
        WallDamage.SetHealth(Mathf.CeilToInt(Health));
    }
}
