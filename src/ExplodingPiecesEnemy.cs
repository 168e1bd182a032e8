using UnityEngine;

/// <summary>
/// On death it bursts into garbage pieces the ship can recycle, with its explosion and smoke.
/// </summary>
public class ExplodingPiecesEnemy : Enemy
{
    public GameObject[] Pieces;
    public GameObject Explosion;
    public SmokeGenerator.ExplosionSize SmokeSize;

    /// <summary>
    /// Shown in place of a new Explosion when a subclass sets it before dying.
    /// </summary>
    public GameObject PreInstanciatedExplosion { get; set; }
    public bool ScaleAndRotateExplosion { get; set; } = true;

    public static Quaternion GetRandomRotation()
    {
        return Quaternion.Euler(new Vector3(0, 0, Random.Range(0f, 360f)));
    }

    protected override void _doDie()
    {
        if (!Dead)
        {
            Burst();
        }
        base._doDie();
    }

    void Burst()
    {
        foreach (var piece in Pieces)
        {
            Instantiate(piece, transform.position, GetRandomRotation());
        }

        var explosion = PreInstanciatedExplosion != null ? PreInstanciatedExplosion : Instantiate(Explosion);
        explosion.transform.position = transform.position;
        if (ScaleAndRotateExplosion)
        {
            explosion.transform.localScale = transform.lossyScale;
            explosion.transform.rotation = GetRandomRotation();
        }

        SmokeGenerator.Explode(transform.position, SmokeSize);
    }
}
