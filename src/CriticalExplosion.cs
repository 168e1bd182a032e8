/*
 * Drifts left at the speed needed to cross the full visible width in MoskitoTravelTime, scaled by
 * ScreenTravelTimeFactor.
 */
using UnityEngine;

public class CriticalExplosion : MonoBehaviour 
{
    public float ScreenTravelTimeFactor;

    void Start () 
    {
        var width = (Camera.main.orthographicSize * Camera.main.aspect) * 2;        
        GetComponent<Rigidbody2D>().velocity = new Vector2(ScreenTravelTimeFactor * -width/Enemy.MoskitoTravelTime, 0);
    }
}
