/*
 * Sets the spawners' selected level to LevelName and, if ReloadLevel is set, reloads it. This
 * happens either when the object is enabled (AtEnable) or when its step is entered. Each path
 * returns early when the other one applies.
 */
using UnityEngine;

public class SetSpawnersLevel : WorkStep
{
    public string LevelName;
    public bool AtEnable;
    public bool ReloadLevel;

    void OnEnable()
    {
        if (!AtEnable)
        {
            return;
        }
        LevelSelector.SelectedLevel = LevelName;
        if (ReloadLevel)
        {
            YAMGEnemiesSpawn.Instance.ReloadLevel();
        }
    }

    public override void WorkStepIn()
    {
        if (AtEnable)
        {
            return;
        }
        LevelSelector.SelectedLevel = LevelName;
        if (ReloadLevel)
        {
            YAMGEnemiesSpawn.Instance.ReloadLevel();
        }
    }
}
