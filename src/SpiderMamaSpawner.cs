/*
 * Spawns at a random point in the middle half of the bound segment, between 25% and 75%.
 */
using UnityEngine;

public class SpiderMamaSpawner : Spawn
{
    protected override Vector3 SpawnLocation()
    {
        var diff = UpperBound.transform.position - LowerBound.transform.position;
        return LowerBound.transform.position + diff * (Random.value / 2 + 0.25f);
    }
}
