using UnityEngine;

/// <summary>
/// A spawner that keeps every enemy it places, even at a given position, inside its band between
/// LowerBound and UpperBound.
/// </summary>
public class ConstrainedSpawner : Spawn
{
    protected override GameObject SpawnOne(int index, Vector3? position = null)
    {
        if (position.HasValue)
        {
            var lowY = Mathf.Min(LowerBound.transform.position.y, UpperBound.transform.position.y);
            var highY = Mathf.Max(LowerBound.transform.position.y, UpperBound.transform.position.y);
            var constrained = position.Value;
            constrained.y = Mathf.Clamp(constrained.y, lowY, highY);
            position = constrained;
        }
        return base.SpawnOne(index, position);
    }
}
