/*
 * Scatters explosion prefabs at random points inside ExplosionBox's bounds over
 * ExplosionsDuration, then destroys itself. Start schedules every explosion up front with Invoke.
 * Each explosion picks a random prefab and, when EnableRotation is set, a random rotation about z.
 */
using UnityEngine;

public class MultiExplosions : MonoBehaviour
{
    public GameObject[] Explosions;
    public Collider2D ExplosionBox;

    public float ExplosionsDuration;
    public int NumberOfExplosions;
    public bool EnableRotation;
    public bool PivotForWallExplosions;

    private void Start()
    {
        // One explosion fires immediately using the first prefab, one follows at 0.05 s,
        // NumberOfExplosions minus two land at random times, and one is queued at the end;
        // NumberOfExplosions 5 schedules six in all.
        Destroy(gameObject, ExplosionsDuration);
        Instantiate(Explosions[0], GetRandomLocation(), GetRandomRotation());
        Invoke("CreateExplosion", 0.05f);
        for (int i = 1; i < NumberOfExplosions - 1; ++i)
        {
            Invoke("CreateExplosion", Random.value*ExplosionsDuration);
        }
        Invoke("CreateExplosion", ExplosionsDuration);
    }

    void CreateExplosion()
    {
        if (ExplosionBox == null)
        {
            return;
        }
        
        var indexExpl = Random.Range(0, Explosions.Length);
        Instantiate(Explosions[indexExpl], GetRandomLocation(), GetRandomRotation());
    }

    Vector3 GetRandomLocation()
    {

        float minWidthBound = ExplosionBox.bounds.center.x - ExplosionBox.bounds.extents.x;
        float maxWidthBound = ExplosionBox.bounds.center.x + ExplosionBox.bounds.extents.x;
        float maxHeightBound = ExplosionBox.bounds.center.y + ExplosionBox.bounds.extents.y;
        float minHeightBound = ExplosionBox.bounds.center.y - ExplosionBox.bounds.extents.y;

        // Uses the collider's axis-aligned bounds, so a rotated box gives a wider area; the depth
        // stays at this object's z.
        return new Vector3(Random.Range(minWidthBound, maxWidthBound), Random.Range(minHeightBound, maxHeightBound), transform.position.z);
    }

    Quaternion GetRandomRotation()
    {
        if (!EnableRotation)
        {
            return Quaternion.identity;    
        }

        float rotation = Random.Range(0, 360f);
        return Quaternion.Euler(new Vector3(0, 0, rotation));
    }
}
