/// <summary>
/// Work step that, on entry, reports an enemy to the spawner as waiting to spawn (Cheat) or as
/// spawned (Uncheat); None does nothing.
/// </summary>
public class CheatSpawners : WorkStep
{
    public enum CheatType
    {
        None,
        Cheat,
        Uncheat
    };

    public CheatType How;

    public override void WorkStepIn()
    {
        if (How == CheatType.Cheat)
        {
            YAMGEnemiesSpawn.Instance.EnemyWaitingToSpawn();
        }
        if (How == CheatType.Uncheat)
        {
            YAMGEnemiesSpawn.Instance.EnemySpawned();
        }
    }
}
