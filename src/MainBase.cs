using UnityEngine;

/// <summary>
/// The wall the player defends.
/// </summary>
public class MainBase : MonoBehaviour
{
    public static MainBase Instance { get; private set; }

    /// <summary>
    /// Shield left at the end of the game, in percent.
    /// </summary>
    public static float FinalBaseHealth { get; private set; }

    public float RegenOverTime { get; set; }

    void Awake()
    {
        Instance = this;
    }

    public void Damage(float amount)
    {
    }
}
