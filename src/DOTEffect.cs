using System.Linq;
using UnityEngine;

/// <summary>
/// Damage over time attached to a target: every interval it shows its effect and touches the
/// target, until its duration runs out or StopDOT.
/// </summary>
public class DOTEffect : MonoBehaviour
{
    public delegate void EnemyKilledByDOTEvent(string dotEffectName);
    public static event EnemyKilledByDOTEvent OnEnemyKilledByDOT;

    private string _effectName;
    private TakeHits _target;
    private float _interval;
    private float _damage;
    private float _timeLeft;
    private float _effectLifetime;
    private GameObject _effectPrefab;
    private float _sinceLastTick;

    /// <summary>
    /// Puts the effect named effectName on the target, or refreshes its damage and duration
    /// without restarting its interval. Each effect shown lasts effectLifetime seconds.
    /// </summary>
    public static void ApplyDOT(string effectName, TakeHits target, float interval, float damage, float duration, float effectLifetime, GameObject effectPrefab)
    {
        var dot = target.GetComponents<DOTEffect>().FirstOrDefault(d => d._effectName == effectName);
        if (dot == null)
        {
            dot = target.gameObject.AddComponent<DOTEffect>();
        }

        dot._effectName = effectName;
        dot._target = target;
        dot._interval = interval;
        dot._damage = damage;
        dot._timeLeft = duration;
        dot._effectLifetime = effectLifetime;
        dot._effectPrefab = effectPrefab;
        dot.enabled = true;
    }

    void Update()
    {
        _timeLeft -= Time.deltaTime;
        _sinceLastTick += Time.deltaTime;
        if (_sinceLastTick >= _interval)
        {
            _sinceLastTick -= _interval;
            Tick();
        }

        if (_timeLeft <= 0)
        {
            StopDOT();
        }
    }

    void Tick()
    {
        var effect = Instantiate(_effectPrefab, _target.transform.position, Quaternion.identity);
        Destroy(effect, _effectLifetime);

        bool wasAlive = _target.HitPoints > 0;
        _target.Touched(_damage);
        if (wasAlive && _target.HitPoints <= 0 && OnEnemyKilledByDOT != null)
        {
            OnEnemyKilledByDOT(_effectName);
        }
    }

    public void StopDOT()
    {
        enabled = false;
    }
}
