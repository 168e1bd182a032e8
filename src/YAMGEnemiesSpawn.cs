/*
 * Runs a level's enemy waves. Start loads the selected level's JSON event list, taken from the
 * persistent data path if a file exists there and otherwise from Default. Each event goes to every
 * child Spawn as a SpawnMessage. The class counts enemies announced but not yet spawned. When that
 * count drains, it waits until no enemy is alive and then raises OnSpawnsEmpty once. Setting Win
 * raises the same event on the next Update. Other scripts reach it through the static Instance and
 * can ask listeners to stop or resume spawning.
 */
using UnityEngine;
using System.IO;
using Boomlagoon.JSON;

public class YAMGEnemiesSpawn : MonoBehaviour
{
    public static YAMGEnemiesSpawn Instance { get; private set; }

    /* For internal use: should not be edited */
    public float TotalTime { get; private set; }

    public bool Win = false;
    public GameObject[] PatternPrefabs;

    public delegate void OnEnemyCreatedEventHandler(Enemy enemy);
    public static event OnEnemyCreatedEventHandler OnEnemyCreated;

    public string LevelFile;

    public delegate void StopRequestEventHandler();
    public event StopRequestEventHandler OnStopSpawnRequested;

    public delegate void ResumeRequestEventHandler();
    public event ResumeRequestEventHandler OnResumeSpawnRequested;

    public delegate void SpawnsEmptyEvent();
    public event SpawnsEmptyEvent OnSpawnsEmpty;

    /// <summary>
    /// EnemyWaitingToSpawn raises this count and EnemySpawned lowers it.
    /// </summary>
    private int _spawnsWaiting;

    private bool _waitForAllEnemiesToBeDead = false;

    [Tooltip("Some setup might require that the spawns are delayed on start (the panel showing the level name)")]
    public float StartDelay;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        ReloadLevel();
    }

    public void RequestSpawnStop()
    {
        if (OnStopSpawnRequested != null) OnStopSpawnRequested();
    }

    public void RequestSpawnResume()
    {
        if (OnResumeSpawnRequested != null) OnResumeSpawnRequested();
    }

    public void CancelAndKillSpawns()
    {
        Spawn[] spawns = GetComponentsInChildren<Spawn>();
        foreach(Spawn s in spawns)
        {
            s.CancelAndKillSpawn();
        }
    }

    public void EnemyCreated(Enemy enemy)
    {
        if (OnEnemyCreated != null) OnEnemyCreated(enemy);
        EnemyWaitingToSpawn();
    }

    public void EnemyWaitingToSpawn()
    {
        // Any newly pending enemy cancels the end-of-level wait until the count drains again.
        _spawnsWaiting++;
        _waitForAllEnemiesToBeDead = false;
    }

    public void EnemySpawned()
    {
        _spawnsWaiting--;
        // For example, three enemies created and then three spawned move the count 3, 2, 1, 0, and
        // only the last call arms the end-of-level check.
        if (_spawnsWaiting > 0) return;
        _waitForAllEnemiesToBeDead = true;
    }

    public void ReloadLevel()
    {
        string levelName = LevelSelector.SelectedLevel;
        // With no selected level, nothing is loaded and no spawns start.
        if (levelName == string.Empty) return;

        LevelFile = levelName;
        string file = Application.persistentDataPath + "/" + levelName + ".json";
        string json = string.Empty;
        if (File.Exists(file))
        {
            json = File.ReadAllText(file);
        }
        else
        {
            json = Default.getJSONLevel(levelName);
        }
        // An empty result from Default means nothing is spawned.
        if (json == string.Empty) return;

        StartSpawns(JSONArray.Parse(json));
    }

    public void StartSpawns(JSONArray events)
    {
        _waitForAllEnemiesToBeDead = false;
        foreach (JSONValue eventVal in events)
        {
            JSONObject eventObj = eventVal.Obj;

            string spawner_id = eventObj["enemy"].Str;
            // StartDelay shifts every event; for example, start 5 with StartDelay 2 becomes 7, and
            // end moves the same way.
            float start = (float) eventObj["start"].Number + StartDelay;
            float end = (float) eventObj["end"].Number + StartDelay;
            int quantity = (int)eventObj["quantity"].Number;
            SpawnEnemies(spawner_id, quantity, start, end);
        }

    }

    /*  spawner = EnemyName.EnemyLevel.Pattern_Name
     *  (ex : MothershipRed.3.Line) */
    public void SpawnEnemies(string spawner, int quantity, float start, float end)
    {
        string[] spawner_args = spawner.Split('.');
        string spawner_name = spawner_args[0];
        int spawner_level = 0;
        GameObject spawner_pattern = null;
        if (spawner_args.Length > 1)
            spawner_level = int.Parse(spawner_args[1]);
        if (spawner_args.Length > 2)
            spawner_pattern = FindPattern(spawner_args[2]);

        SpawnEnemies(new Spawn.SpawnMessage
        {
            Start = start,
            End = end,
            Quantity = quantity,
            EnemyName = spawner_name,
            Pattern = spawner_pattern,
            EnemyLevel = spawner_level
        });
    }

    public void SpawnEnemies(Spawn.SpawnMessage m)
    {
        // TotalTime keeps the latest end time seen so far, with StartDelay already included.
        if (m.End > TotalTime) TotalTime = m.End;
        Spawn[] spawns = GetComponentsInChildren<Spawn>();
        // Every child Spawn receives the same message.
        foreach (Spawn s in spawns)
        {
            s.SpawnSeveral(m);
        }
    }

    private GameObject FindPattern(string patternName)
    {
        foreach(GameObject pattern in PatternPrefabs)
        {
            if (pattern.name == patternName)
            {
                return pattern;
            }
        }

        // An unknown name is logged, and the spawn message carries a null pattern.
        Debug.Log("Pattern not found: " + patternName);
        return null;
    }

    void Update()
    {
        // Win is cleared as soon as it is seen, so each time it is set, OnSpawnsEmpty fires once.
        if (Win)
        {
            Win = false;
            if (OnSpawnsEmpty != null) OnSpawnsEmpty();
        }

        if (!_waitForAllEnemiesToBeDead) return;
        // Enemy.NbEnemiesAlive is checked only after all announced spawns have happened.
        if (Enemy.NbEnemiesAlive != 0) return;

        // The flag is cleared before raising the event, so each drained wave fires OnSpawnsEmpty
        // only once.
        _waitForAllEnemiesToBeDead = false;
        if (OnSpawnsEmpty != null) OnSpawnsEmpty();
    }
}
