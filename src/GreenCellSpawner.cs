/*
 * Spawns green cells and wires each one's duplication callback to SpawnChildren, which places two
 * children diagonally behind the parent within the vertical spawn bounds. The bounds are converted
 * to viewport y once in Start, so later moves of the bound objects are not picked up.
 */
using Assets.Props.Enemies.GreenCell;
using UnityEngine;

public class GreenCellSpawner : ConstrainedSpawner
{
    float _viewportUpperSpawnBound;
    float _viewportLowerSpawnBound;

    protected void Start()
    {
        base.Start();
        _viewportUpperSpawnBound = Camera.main.WorldToViewportPoint(UpperBound.transform.position).y;
        _viewportLowerSpawnBound = Camera.main.WorldToViewportPoint(LowerBound.transform.position).y;
    }

    protected override GameObject SpawnOne(int index, Vector3? position)
    {
        var child = base.SpawnOne(index, position);
        var cell = child.GetComponent<GreenCell>();
        cell.SpawnGreenCellChildren = SpawnChildren;

        return child;
    }

    void SpawnChildren(Vector2 parentViewportPosition, float positionZ, int level)
    {
        float belowParentFullHeight = (parentViewportPosition.y - _viewportLowerSpawnBound);
        float aboveParentFullHeight = (_viewportUpperSpawnBound - parentViewportPosition.y);
        // A third of the smaller gap keeps both children inside the bounds. With bounds 0.1 to 0.9
        // and parent y 0.3, the gaps are 0.2 and 0.6 and the step is 0.0667, so the children land
        // at y 0.367 and 0.233, each 0.0667 further left.
        float spawnStepFromParent = Mathf.Min(belowParentFullHeight, aboveParentFullHeight) / 3f;

        // ------- upper
        Vector2 upperViewportPos = new Vector2(parentViewportPosition.x - spawnStepFromParent, parentViewportPosition.y + spawnStepFromParent);
        var upperpos = Camera.main.ViewportToWorldPoint(upperViewportPos);
        upperpos.z = positionZ;
        SpawnOne(level, upperpos);

        // Children are active at once rather than delayed, so each one is reported as spawned
        // right away.
        YAMGEnemiesSpawn.Instance.EnemySpawned();
        Stats.Instance.AddGreenCellDuplication();

        // ------- lower
        Vector2 lowerViewportPos = new Vector2(parentViewportPosition.x - spawnStepFromParent, parentViewportPosition.y - spawnStepFromParent);
        var lowerpos = Camera.main.ViewportToWorldPoint(lowerViewportPos);
        lowerpos.z = positionZ;
        SpawnOne(level, lowerpos);

        YAMGEnemiesSpawn.Instance.EnemySpawned();
        Stats.Instance.AddGreenCellDuplication();
    }
}
