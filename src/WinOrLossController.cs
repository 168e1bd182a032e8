using UnityEngine;

/// <summary>
/// Ends the level: won when the waves are over and every enemy is dead, lost when the wall falls.
/// </summary>
public class WinOrLossController : MonoBehaviour
{
    public delegate void GameEndedEvent();
    public static event GameEndedEvent OnGameEnded;

    public EndGameUI EndGameUI;

    void Start()
    {
        YAMGEnemiesSpawn.Instance.OnSpawnsEmpty += Win;
    }

    void OnDestroy()
    {
        EndGameCrate.OnAllCratesDestroyed -= MetalCollected;
        if (YAMGEnemiesSpawn.Instance != null)
            YAMGEnemiesSpawn.Instance.OnSpawnsEmpty -= Win;
    }

    void Update()
    {
        if (MainBase.Instance.Health <= 0)
            EndGame(false);
    }

    private void MetalCollected()
    {
        EndGameCrate.OnAllCratesDestroyed -= MetalCollected;
        InGameStory.Instance.GameEnded();
    }

    private void Win()
    {
        EndGame(true);
    }

    private void EndGame(bool victory)
    {
        // The level ends once: no second end from the spawner or from the wall.
        YAMGEnemiesSpawn.Instance.OnSpawnsEmpty -= Win;
        enabled = false;

        YAMGEnemiesSpawn.Instance.RequestSpawnStop();
        MainBase.FinalBaseHealth = MainBase.Instance.Health;
        // On a win the metal recycled counts once the end screen's crates are in too.
        if (victory)
        {
            InGameStory.Instance.CurrentLevelCompleted();
            EndGameCrate.OnAllCratesDestroyed += MetalCollected;
        }
        else
            InGameStory.Instance.GameEnded();

        if (OnGameEnded != null)
            OnGameEnded();

        EndGameUI.Victory = victory;
        EndGameUI.gameObject.SetActive(true);
    }
}
