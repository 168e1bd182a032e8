using System.Linq;
using UnityEngine;

/// <summary>
/// An enemy crosses the screen leftwards toward the wall. Killed, it is counted in Stats under its
/// Type; reaching the wall, it damages it and goes.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class Enemy : TakeHits
{
    public enum EnemiesTypes
    {
        Moskito,
        Moskitor,
        SpiderMama,
        SpiderBaby,
        BigBecky,
        GhostShark,
        GreenCell,
        JellyFish,
        LittleGirl,
        Narval,
        Rhino,
        Twin,
        Toktok
    }

    public delegate void EnemyKilledEvent();
    // A field, not an event: AWeapon tests it against null from outside.
    public static EnemyKilledEvent OnEnemyKilled;

    /// <summary>
    /// Seconds a Moskito (factor 1) takes to cross the screen.
    /// </summary>
    public static float MoskitoTravelTime = 10f;

    public static int NbEnemiesAlive
    {
        get { return GetAllLivingEnemies().Length; }
    }

    public EnemiesTypes Type;
    /// <summary>
    /// Speed in screens per MoskitoTravelTime: 2 crosses twice as fast as a Moskito, 0 stands.
    /// </summary>
    public float ScreenTravelTimeFactor;
    public float DamageToWall;

    public int Level { get; set; }

    /// <summary>
    /// Killed or gone through the wall: no longer in play, even before the end of the frame.
    /// </summary>
    protected bool Dead { get; private set; }
    protected bool Frozen { get; private set; }

    /// <summary>
    /// The active enemies in play; those waiting to spawn are inactive and not counted.
    /// </summary>
    public static Enemy[] GetAllLivingEnemies()
    {
        return FindObjectsOfType<Enemy>().Where(enemy => !enemy.Dead).ToArray();
    }

    public static void FreezeAllEnemies()
    {
        foreach (var enemy in GetAllLivingEnemies())
        {
            enemy.Frozen = true;
            enemy.RecomputeSpeed();
        }
    }

    public static void UnFreezeAllEnemies()
    {
        foreach (var enemy in GetAllLivingEnemies())
        {
            enemy.Frozen = false;
            enemy.RecomputeSpeed();
        }
    }

    protected override void Start()
    {
        base.Start();
        RecomputeSpeed();
    }

    public void RecomputeSpeed()
    {
        var width = Camera.main.orthographicSize * Camera.main.aspect * 2;
        GetComponent<Rigidbody2D>().velocity = Frozen ? Vector2.zero : new Vector2(-ScreenTravelTimeFactor * width / MoskitoTravelTime, 0);
    }

    protected override void _doDie()
    {
        // Gone through the wall this frame (ReachedWall), it is still there to be hit: not killed as well.
        if (Dead)
        {
            return;
        }
        Dead = true;

        Stats.Instance.AddKill(Type);
        if (OnEnemyKilled != null)
        {
            OnEnemyKilled();
        }

        base._doDie();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (Dead || other.GetComponent<MainBase>() == null)
        {
            return;
        }
        ReachedWall();
    }

    protected virtual void ReachedWall()
    {
        MainBase.Instance.Damage(DamageToWall);
        Dead = true;
        Destroy(gameObject);
    }
}
