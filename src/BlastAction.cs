/*
 * When the blast object starts, every existing garbage is thrown within the LeftAngle to
 * RightAngle range with HitPointsPerGarbage damage and kept from being vacuumed for 5 seconds. A
 * debris pile is then spawned near the bottom of the screen, and its garbage is blown up the same
 * way.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class BlastAction : MonoBehaviour
{
    public GameObject BlastAmmoPrefab;
    public float HitPointsPerGarbage { get; set; }
    public float LeftAngle;
    public float RightAngle;

    // Use this for initialization
    void Start ()
    {
        // This loop runs before the pile is instantiated, so the pile's pieces are handled only by
        // the second loop.
        foreach (AGarbage garbage in AGarbage.AllGarbages)
        {
            garbage.NoVaccumForSeconds(5);
            garbage.BlowUp(LeftAngle, RightAngle, HitPointsPerGarbage);
        }

        // position debris pile at the bottom of the screen
        var x = transform.position.x;
        // Viewport y 0.07 is 7% of the screen height above the bottom edge. The x and z come from
        // the blast object.
        var y = Camera.main.ViewportToWorldPoint(new Vector3(0, 0.07f, 0)).y;
        var z = transform.position.z;

        var pos = new Vector3(x, y, z);

        // actually create debris    
        GameObject go = Instantiate(BlastAmmoPrefab);
        go.transform.position = pos;
        AGarbage[] garbages = go.GetComponentsInChildren<AGarbage>();
        foreach (AGarbage garbage in garbages)
        {
            garbage.NoVaccumForSeconds(5);
            garbage.BlowUp(LeftAngle, RightAngle, HitPointsPerGarbage);
        }
    }

    
}
