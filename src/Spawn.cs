/*
 * Spawners create enemy prefabs as inactive children, then activate each one after its own delay.
 * SpawnSeveral only acts on messages whose EnemyName matches the spawner's object name, ignoring
 * case. Pending spawns live in _waitingToSpawn with a remaining wait that the coroutine counts
 * down, so StopSpawning can halt them and ResumeSpawning or OnEnable can restart them without
 * losing elapsed time. CancelAndKillSpawn kills all children and reports pending ones as spawned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Spawn : MonoBehaviour
{
    public GameObject LowerBound;
    public GameObject UpperBound;
    public GameObject[] Items;

    /// <summary>
    /// Created in Awake so the list exists before OnEnable first calls ResumeSpawning.
    /// </summary>
    List<SpawnArgs> _waitingToSpawn;

    protected class SpawnArgs
    {
        public float Wait;
        public GameObject Item;

        public SpawnArgs()
        {

        }
    }

    public struct SpawnMessage
    {
        public string EnemyName;
        public int EnemyLevel;
        public GameObject Pattern;
        public int Quantity;
        public float Start;
        public float End;        
    }

    void Awake()
    {
        _waitingToSpawn = new List<SpawnArgs>();
    }

    protected void Start()
    {
        YAMGEnemiesSpawn.Instance.OnStopSpawnRequested += StopSpawning;
        YAMGEnemiesSpawn.Instance.OnResumeSpawnRequested += ResumeSpawning;
    }

    void OnDrawGizmos()
    {
        if (LowerBound != null && UpperBound != null)
        {
            Gizmos.DrawLine(LowerBound.transform.position, UpperBound.transform.position);
        }
    }

    public virtual void SpawnSeveral(SpawnMessage m)
    {
        if (!string.Equals(m.EnemyName, gameObject.name, System.StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        if (m.Pattern != null)
        {
            for (int i = 0; i < m.Pattern.transform.childCount; ++i)
            {
                var enemy = SpawnOne(m.EnemyLevel, m.Pattern.transform.GetChild(i).position);
                enemy.SetActive(false);

                var args = new SpawnArgs { Wait = m.Start, Item = enemy };
                _waitingToSpawn.Add(args);
                StartCoroutine(SpawnOneDelayed(args));
            }
        }
        else
        {
            // Spreads the wave evenly inside the window without touching its edges. Quantity 20,
            // Start 0 and End 5 give a spacing of 5/21, so activations come at about 0.24, 0.48
            // and so on up to 4.76 seconds.
            float spacing = (m.End - m.Start) / (m.Quantity + 1);
            for (int i = 1; i <= m.Quantity; i++)
            {
                var enemy = SpawnOne(m.EnemyLevel);
                enemy.SetActive(false);

                var args = new SpawnArgs { Wait = m.Start + spacing * i, Item = enemy };
                _waitingToSpawn.Add(args);
                StartCoroutine(SpawnOneDelayed(args));
            }
        }
    }

    public void SpawnOne()
    {
        SpawnOne(0);
    }

    protected virtual GameObject SpawnOne(int index, Vector3? position = null)
    {
        // index serves both as the Items slot and as the enemy Level.
        var spawnedEnemy = Instantiate(Items[index]);
        var enemy = spawnedEnemy.GetComponent<Enemy>();
        if (enemy != null)
        {
            enemy.Level = index;
        }
        else
        {
            var childEnemies = spawnedEnemy.GetComponentsInChildren<Enemy>();
            foreach (var childEnemy in childEnemies)
            {
                childEnemy.Level = index;
            }
        }

        spawnedEnemy.transform.position = position ?? SpawnLocation();
        // Parenting under the spawner is what lets CancelAndKillSpawn find every enemy this
        // spawner made.
        spawnedEnemy.transform.parent = transform;
        // enemy is null in the child-enemy case.
        YAMGEnemiesSpawn.Instance.EnemyCreated(enemy);

        return spawnedEnemy;
    }

    protected IEnumerator SpawnOneDelayed(SpawnArgs args)
    {
        // Counts down in fixed steps. Wait is stored on the shared SpawnArgs, so a restarted
        // coroutine continues from the time that remains.
        while (args.Wait > 0)
        {
            yield return new WaitForFixedUpdate();
            args.Wait -= Time.fixedDeltaTime;
        }

        YAMGEnemiesSpawn.Instance.EnemySpawned();
        _waitingToSpawn.Remove(args);
        args.Item.SetActive(true);
    }

    public void CancelAndKillSpawn()
    {
        _waitingToSpawn.Clear();

        for (int i = 0; i < transform.childCount; ++i)
        {
            var enemies = transform.GetChild(i).GetComponentsInChildren<ExplodingPiecesEnemy>(true);
            if (enemies.Length == 0)
            {
                continue;
            }
            foreach (var enemy in enemies)
            {
                // Active enemies that are already dead are skipped. Inactive ones are still
                // waiting to activate; they are killed and also reported as spawned.
                if (enemy.gameObject.activeSelf && enemy.HitPoints <= 0)
                {
                    continue;
                }
                enemy.Touched(enemy.HitPoints);
                if (!enemy.gameObject.activeSelf)
                {
                    YAMGEnemiesSpawn.Instance.EnemySpawned();
                }
            }
        }
        // Stops the pending delayed activations, whose entries were already cleared above.
        StopAllCoroutines();
    }

    void OnEnable()
    {
        ResumeSpawning();
    }

    void ResumeSpawning()
    {
        foreach (var item in _waitingToSpawn)
        {
            StartCoroutine("SpawnOneDelayed", item);
        }
    }

    void StopSpawning()
    {
        StopAllCoroutines();
    }

    protected virtual Vector3 SpawnLocation()
    {
        var diff = UpperBound.transform.position - LowerBound.transform.position;
        // Picks a uniform random point on the segment between the two bounds.
        return LowerBound.transform.position + diff * Random.value;
    }

    void OnDestroy()
    {
        if (YAMGEnemiesSpawn.Instance != null)
        {
            YAMGEnemiesSpawn.Instance.OnStopSpawnRequested -= StopSpawning;
            YAMGEnemiesSpawn.Instance.OnResumeSpawnRequested -= ResumeSpawning;
        }
    }
}
