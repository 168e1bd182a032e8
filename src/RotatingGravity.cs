using Assets.Props.Init;
using Assets.Props.Player;
using UnityEngine;

/// <summary>
/// While enabled, runs the vacuum when the ship is docked: at once, or, when the game uses rotation
/// reload, only while the device is tilted. The vacuum pulls the garbage with VacuumStrength.
/// </summary>
public class RotatingGravity : MonoBehaviour
{
    /// <summary>
    /// Sideways component of the device's gravity (Input.acceleration.x) past which it counts as tilted.
    /// </summary>
    private const float TiltThreshold = 0.5f;

    public delegate void GravityEvent();
    public event GravityEvent OnGravityNormal;
    public event GravityEvent OnGravityVacuums;

    public static RotatingGravity Instance { get; private set; }

    public float VacuumStrength { get; set; }

    public bool IsVacuuming { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        bool tilted = Mathf.Abs(Input.acceleration.x) > TiltThreshold;
        bool vacuums = SpaceShip.Instance.IsConnected && (tilted || !GameMode.UseRotationReload);
        if (vacuums != IsVacuuming)
            Switch(vacuums);
    }

    void OnDisable()
    {
        if (IsVacuuming)
            Switch(false);
    }

    private void Switch(bool vacuums)
    {
        IsVacuuming = vacuums;
        GravityEvent gravityEvent = vacuums ? OnGravityVacuums : OnGravityNormal;
        if (gravityEvent != null)
            gravityEvent();
    }
}
