using System.Collections.Generic;
using Assets.Props.Player;
using UnityEngine;

/// <summary>
/// Base of the collectible debris the player vacuums up and recycles. A piece falls to the dock's
/// height and lies there, is pulled toward the docked ship while the vacuum runs, and is recycled
/// when it touches the ship.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public abstract class AGarbage : MonoBehaviour
{
    private const float FallAcceleration = 9.81f;
    private const float BlowUpSpeed = 10f;

    public delegate void AllGarbageCollectedEvent();
    public static event AllGarbageCollectedEvent OnAllGarbageCollected;

    /// <summary>
    /// Ammo pieces in play (counted from their Start until collected or gone).
    /// </summary>
    public static int NB_AMMO_INSTANCES;

    public static LinkedList<AGarbage> AllGarbages { get; private set; } = new LinkedList<AGarbage>();

    private float _noVacuumUntil;
    private float _blowUpHitPoints;
    private bool _collected;

    protected void Start()
    {
        AllGarbages.AddLast(this);
        if (this is AmmoGarbage)
            NB_AMMO_INSTANCES++;
    }

    private void OnDisable()
    {
        Unregister();
    }

    private void Unregister()
    {
        if (AllGarbages.Remove(this) && this is AmmoGarbage)
            NB_AMMO_INSTANCES--;
    }

    public void NoVaccumForSeconds(float seconds)
    {
        _noVacuumUntil = Time.time + seconds;
    }

    /// <summary>
    /// Throws the piece at an angle (degrees from the right, counterclockwise) between the two;
    /// until it lands, the first enemy it touches takes hitPoints.
    /// </summary>
    public void BlowUp(float leftAngle, float rightAngle, float hitPoints)
    {
        float angle = Mathf.Lerp(leftAngle, rightAngle, Random.value) * Mathf.Deg2Rad;
        GetComponent<Rigidbody2D>().velocity = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * BlowUpSpeed;
        _blowUpHitPoints = hitPoints;
    }

    private void FixedUpdate()
    {
        var body = GetComponent<Rigidbody2D>();
        Vector3 position = transform.position;
        float floor = SpaceShip.Instance.ReloadZone;

        if (RotatingGravity.Instance.IsVacuuming && Time.time >= _noVacuumUntil)
        {
            Vector2 towardShip = (SpaceShip.Instance.transform.position - position).normalized;
            body.velocity += towardShip * RotatingGravity.Instance.VacuumStrength * Time.fixedDeltaTime;
        }
        else if (position.y > floor)
        {
            body.velocity += new Vector2(0, -FallAcceleration * Time.fixedDeltaTime);
        }
        else if (body.velocity.y <= 0)
        {
            // Landed: it lies on the floor at the dock's height.
            body.velocity = Vector2.zero;
            transform.position = new Vector3(position.x, floor, position.z);
            _blowUpHitPoints = 0;
        }
    }

    protected void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Collect();
        }
        else if (_blowUpHitPoints > 0 && other.CompareTag("enemy"))
        {
            other.GetComponent<TakeHits>().Touched(_blowUpHitPoints);
            _blowUpHitPoints = 0;
        }
    }

    private void Collect()
    {
        if (_collected)
            return;

        _collected = true;
        Recycle();
        Unregister();
        Destroy(gameObject);

        if (this is AmmoGarbage && NB_AMMO_INSTANCES == 0 && OnAllGarbageCollected != null)
            OnAllGarbageCollected();
    }

    /// <summary>
    /// Hands the piece to the Recycler overload of its kind.
    /// </summary>
    protected abstract void Recycle();
}
