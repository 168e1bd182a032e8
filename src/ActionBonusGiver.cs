using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene holder of the UI pieces used to show the bonus text when a weapon gives a reward. It also
/// gives the in-game bonuses: MASSACRE and EXTERMINATION for kill streaks (each kill within
/// StreakTime of the previous one), BOUNCEKILL for a kill by a bullet that bounced.
/// </summary>
public class ActionBonusGiver : MonoBehaviour
{
    private const float StreakTime = 1f;
    private const int MassacreKills = 5;
    private const int ExterminationKills = 10;

    public GameObject BonusTextPrefab;
    public Transform TextParent;

    public static ActionBonusGiver Instance { get; private set; }

    private int _streak;
    private float _lastKillTime;
    private readonly HashSet<Bullet> _watchedBullets = new HashSet<Bullet>();
    private readonly HashSet<Bullet> _bouncedBullets = new HashSet<Bullet>();

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        Enemy.OnEnemyKilled += EnemyKilled;
    }

    void OnDisable()
    {
        Enemy.OnEnemyKilled -= EnemyKilled;
    }

    /// <summary>
    /// Watches every bullet in flight, including those fired this frame; a pooled bullet put away
    /// forgets its bounce.
    /// </summary>
    void LateUpdate()
    {
        foreach (Bullet bullet in FindObjectsOfType<Bullet>())
        {
            if (!_watchedBullets.Add(bullet))
                continue;
            bullet.OnBounce += () => _bouncedBullets.Add(bullet);
            bullet.OnDamageDealt += (thing, dmg) => BulletDamageDealt(bullet, thing);
        }
        _bouncedBullets.RemoveWhere(b => b == null || !b.gameObject.activeInHierarchy);
    }

    private void BulletDamageDealt(Bullet bullet, TakeHits thing)
    {
        if (_bouncedBullets.Contains(bullet) && !thing.BounceBullets && thing.HitPoints <= 0)
            Give("BOUNCEKILL");
    }

    private void EnemyKilled()
    {
        _streak = Time.time - _lastKillTime <= StreakTime ? _streak + 1 : 1;
        _lastKillTime = Time.time;

        if (_streak == MassacreKills)
            Give("MASSACRE");
        if (_streak == ExterminationKills)
            Give("EXTERMINATION");
    }

    private void Give(string bonusName)
    {
        Stats.Instance.AddInGameBonus(bonusName);

        var bonusText = Instantiate(BonusTextPrefab);
        bonusText.transform.SetParent(TextParent);
        bonusText.GetComponent<Text>().text = bonusName;
    }
}
