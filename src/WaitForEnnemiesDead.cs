using UnityEngine;

public class WaitForEnnemiesDead : MonoBehaviour {
    void Start ()
    {
        // The handler is never removed, so it keeps firing for as long as the spawner lives.
        YAMGEnemiesSpawn.Instance.OnSpawnsEmpty += delegate
        {
            SendMessage("StepInVerified", SendMessageOptions.DontRequireReceiver);
        };
    }
}
