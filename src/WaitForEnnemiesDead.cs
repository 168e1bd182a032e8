using UnityEngine;

public class WaitForEnnemiesDead : MonoBehaviour {
    void Start ()
    {
        // The handler is removed with the step, as the spawner may outlive it.
        YAMGEnemiesSpawn.Instance.OnSpawnsEmpty += SpawnsEmpty;
    }

    void SpawnsEmpty()
    {
        SendMessage("StepInVerified", SendMessageOptions.DontRequireReceiver);
    }

    void OnDestroy()
    {
        if (YAMGEnemiesSpawn.Instance != null)
            YAMGEnemiesSpawn.Instance.OnSpawnsEmpty -= SpawnsEmpty;
    }
}
