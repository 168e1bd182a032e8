/*
 * Spawns along the bound segment at random fractions kept at least MinSpacePct away from the
 * previous one, which starts at zero.
 */
using UnityEngine;

public class ToktokSpawner : Spawn
{
    public float MinSpacePct;
    private float _previousValue;

    protected override Vector3 SpawnLocation()
    {
        float newValue;
        do
        {
            newValue = Random.value;

        } while (Mathf.Abs(newValue - _previousValue) < MinSpacePct);

        // Remembers the accepted value for the next draw. After 0.5 with MinSpacePct 0.2, the next
        // draw must fall below 0.3 or above 0.7.
        _previousValue = newValue;

        var diff = UpperBound.transform.position - LowerBound.transform.position;
        return LowerBound.transform.position + diff * newValue;
        
    }
}
