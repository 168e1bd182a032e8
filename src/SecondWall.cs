using System.Collections;
using System.Collections.Generic;
using Assets.Props.Player;
using UnityEngine;

/// <summary>
/// Second wall: going live raises a wall in front of the main one for the upgrade's time; enemies
/// touching it stop there and go on when it falls.
/// </summary>
public class SecondWall : ASpecialAbility
{
    [Tooltip("Wall raised in front of the main one, with a BoxCollider2D")]
    public GameObject WallPrefab;

    private GameObject _wall;
    private float _wallDuration;
    private readonly List<Enemy> _stoppedEnemies = new List<Enemy>();

    protected override void Start()
    {
        base.Start();

        _wall = Instantiate(WallPrefab);
        _wall.SetActive(false);
    }

    public override SpecialAbilities SpecialAbilityType
    {
        get { return SpecialAbilities.SECOND_WALL; }
    }

    public override bool PlayerCanMove()
    {
        return true;
    }

    void SpecialAbilityIsLive()
    {
        // Every ability on the ship hears this event; only the equipped one acts.
        if (!enabled)
            return;

        Rounds--;
        NotifyWeaponFired();

        StartCoroutine(RaiseWall());
    }

    private IEnumerator RaiseWall()
    {
        AudioController.Play("second_wall");
        _wall.SetActive(true);

        yield return new WaitForSeconds(_wallDuration);

        _wall.SetActive(false);
        // Stopped enemies still alive go on at their own speed.
        foreach (Enemy enemy in _stoppedEnemies)
        {
            if (enemy != null && enemy.HitPoints > 0)
                enemy.RecomputeSpeed();
        }
        _stoppedEnemies.Clear();

        SpaceShip.Instance.RetractSpecialAbility();
    }

    void Update()
    {
        if (!_wall.activeSelf)
            return;

        // An enemy touching the wall is held where it is.
        Bounds wallBounds = _wall.GetComponent<BoxCollider2D>().bounds;
        foreach (Enemy enemy in Enemy.GetAllLivingEnemies())
        {
            if (!enemy.GetComponent<Collider2D>().bounds.Intersects(wallBounds))
                continue;

            enemy.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            if (!_stoppedEnemies.Contains(enemy))
                _stoppedEnemies.Add(enemy);
        }
    }

    protected override void _doLoadUpgrades()
    {
        // The upgrade sets how long the wall stands, in seconds.
        _wallDuration = (float)Json["power"].Array[(int)Progression.Number].Number;
    }
}
