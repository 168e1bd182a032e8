using UnityEngine;

public class RotatingGravity : MonoBehaviour
{
    public delegate void GravityEvent();
    public event GravityEvent OnGravityNormal;
    public event GravityEvent OnGravityVacuums;

    public static RotatingGravity Instance { get; private set; }

    public float VacuumStrength { get; set; }

    void Awake()
    {
        Instance = this;
    }
}
