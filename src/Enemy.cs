using UnityEngine;

public class Enemy : TakeHits
{
    public enum EnemiesTypes
    {
        Moskito,
        Moskitor,
        SpiderMama,
        SpiderBaby,
        BigBecky,
        GhostShark
    }

    public delegate void EnemyKilledEvent();
    // A field, not an event: AWeapon tests it against null from outside.
    public static EnemyKilledEvent OnEnemyKilled;

    public static float MoskitoTravelTime;

    public static int NbEnemiesAlive { get; private set; }

    public EnemiesTypes Type;
    public float ScreenTravelTimeFactor;

    public int Level { get; set; }

    public static Enemy[] GetAllLivingEnemies()
    {
        return new Enemy[0];
    }

    public static void FreezeAllEnemies()
    {
    }

    public static void UnFreezeAllEnemies()
    {
    }

    public void RecomputeSpeed()
    {
    }
}
