/*
 * Truck carrying a bullet crate across the screen. It moves at SpeedComingIn, switches to
 * SpeedGoingOut once its child crate is caught, and destroys itself when its x leaves
 * BoundLeft–BoundRight, which are drawn as gizmo lines.
 */
using UnityEngine;

public class Truck : MonoBehaviour
{
    public float SpeedComingIn;
    public float SpeedGoingOut;
    public float BoundLeft;
    public float BoundRight;

    // Use this for initialization
    void Start ()
	{
        GetComponent<Rigidbody2D>().velocity = new Vector2(SpeedComingIn, 0);
        // Start needs the crate already parented under the truck.
        GetComponentInChildren<BulletCrate>().OnCrateCaught += () => GetComponent<Rigidbody2D>().velocity = new Vector2(SpeedGoingOut, 0);
	}
	
	// Update is called once per frame
	void Update ()
	{
	    if (transform.position.x < BoundLeft || transform.position.x > BoundRight)
	        Destroy(gameObject);
	}

    private void OnDrawGizmos()
    {
        Gizmos.DrawLine(new Vector3(BoundLeft, -10), new Vector3(BoundLeft, 10));
        Gizmos.DrawLine(new Vector3(BoundRight, -10), new Vector3(BoundRight, 10));
    }
}
