/*
 * Places narvals in rows that alternate between 10% and 90% of the way from LowerBound to
 * UpperBound, switching row after every quarter of the wave's quantity.
 */
using UnityEngine;

public class NarvalSpawner : Spawn
{
    int _quantity;
    int _spawnPhase = 0;
    int _spawned = 0;

    public void SpawnNarvals()
    {
        var narvalWave = new SpawnMessage
        {
            Quantity = 20,
            Start = 0,
            End = 5f,
            EnemyLevel = 0,
            Pattern = null,
        };

        SpawnSeveral(narvalWave);
    }

    public override void SpawnSeveral(SpawnMessage m)
    {
        _quantity = m.Quantity;
        _spawned = 0;
        _spawnPhase = 0;

        base.SpawnSeveral(m);
    }

    protected override GameObject SpawnOne(int index, Vector3? position)
    {
        var quantityByRow = _quantity / 4;
        var narval = base.SpawnOne(index, position);
        _spawned++;

        // SpawnLocation runs before this update. With 20 narvals, quantityByRow is 5, so the first
        // five use phase 0 (low), the next five phase 1 (high), and so on. With fewer than four
        // narvals, the row alternates on every spawn.
        _spawnPhase = quantityByRow == 0 ? _spawned : _spawned / quantityByRow;

        return narval;
    }

    protected override Vector3 SpawnLocation()
    {
        var diff = UpperBound.transform.position - LowerBound.transform.position;
        var ratio = (_spawnPhase % 2) == 0 ? 0.1f : 0.9f;
        return LowerBound.transform.position + diff * ratio;
    }
}
