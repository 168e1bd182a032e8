/// <summary>
/// Work step that, on entry, asks the spawner to resume spawning when StartSpawns is set, or to
/// stop it otherwise.
/// </summary>
public class StartOrStopSpawners : WorkStep
{
    public bool StartSpawns;
    
    public override void WorkStepIn()
    {
        if (StartSpawns)
        {
            YAMGEnemiesSpawn.Instance.RequestSpawnResume();
        }
        else
        {
            YAMGEnemiesSpawn.Instance.RequestSpawnStop();
        }
    }
}
