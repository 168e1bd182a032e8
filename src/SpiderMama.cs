/*
 * A spider mother whose child DestroyTrigger signals a critical hit. A critical hit swaps in the
 * CriticalExplosion prefab and kills her outright, which counts as a perfect kill. Any other death
 * releases the pre-placed, inactive Babies around BabiesCenter.
 */
using UnityEngine;

public class SpiderMama : ExplodingPiecesEnemy
{
    public GameObject[] Babies;
    public float BabiesMaxRadius;
    public Transform BabiesCenter;
    
    public GameObject CriticalExplosion;
    private bool _criticalHit;
    
    public void Start()
    {
        base.Start();
        GetComponentInChildren<DestroyTrigger>().OnCriticalHit += CriticalHit;
        foreach (var item in Babies)
        {
            item.SetActive(false);
        }
    }

    protected override void _doDie()
    {
        base._doDie();

        if (!_criticalHit)
        {
            SpawnBabies();
        }
        else
        {
            Stats.Instance.AddSpiderMamaPerfectKill();
        }
    }

    void CriticalHit()
    {
        PreInstanciatedExplosion = Instantiate(CriticalExplosion);
        ScaleAndRotateExplosion = false;
        _criticalHit = true;
        // The damage is one more than full health, so the hit kills her.
        Touched((int) (TakeHits.MoskitoHitPoints*HitPointsFactor) + 1);
    }

    public void SpawnBabies()
    {
        foreach (var item in Babies)
        {
            // Babies are reparented to her parent before she is destroyed, which keeps them alive
            // under the same parent. Their center and radius are set before activation so
            // SpiderBaby.Start sees them.
            item.transform.parent = transform.parent;
            var baby = item.GetComponent<SpiderBaby>();
            baby.CenterPosition = BabiesCenter.position;
            baby.Radius = BabiesMaxRadius;
            item.SetActive(true);
            item.transform.parent = transform.parent;
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(BabiesCenter.position, BabiesMaxRadius);
    }

    void OnDestroy()
    {
        var trigger = GetComponentInChildren<DestroyTrigger>();
        if (trigger != null)
        {
            trigger.OnCriticalHit -= CriticalHit;
        }
    }
}
