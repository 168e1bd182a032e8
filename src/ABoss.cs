using UnityEngine;

/// <summary>
/// The boss of a boss level: shows its health on the boss gauge, stops at the wall to attack it
/// every AttackInterval seconds, and on death drops the weapon the level gives.
/// </summary>
public abstract class ABoss : Enemy
{
    public enum State
    {
        Advancing,
        AttackingWall
    }

    [Tooltip("Its BossGarbage carries the weapon the boss level gives: name, full name and level")]
    public GameObject BossGarbagePrefab;
    public float AttackInterval;

    public State CurrentBehaviour { get; protected set; }

    protected override void Start()
    {
        base.Start();
        CurrentBehaviour = State.Advancing;
        BossGaugeUpdater.Show();
        BossGaugeUpdater.InitFull(HitPoints);
    }

    protected override void _doTouched()
    {
        base._doTouched();
        BossGaugeUpdater.SetValue(HitPoints);
    }

    protected override void _doDie()
    {
        if (!Dead)
        {
            BossGaugeUpdater.Hide();
            Instantiate(BossGarbagePrefab, transform.position, Quaternion.identity);
        }
        base._doDie();
    }

    protected override void ReachedWall()
    {
        CurrentBehaviour = State.AttackingWall;
        ScreenTravelTimeFactor = 0;
        RecomputeSpeed();
        InvokeRepeating("AttackWall", 0, AttackInterval);
    }

    void AttackWall()
    {
        if (!Frozen)
        {
            MainBase.Instance.Damage(DamageToWall);
        }
    }
}
