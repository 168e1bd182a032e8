using UnityEngine;

public class ExplodingPiecesEnemy : Enemy
{
    public GameObject PreInstanciatedExplosion { get; set; }
    public bool ScaleAndRotateExplosion { get; set; } = true;

    public static Quaternion GetRandomRotation()
    {
        return Quaternion.Euler(new Vector3(0, 0, Random.Range(0f, 360f)));
    }
}
