/*
 * Puts the recycler into infinite ammo once, when this object starts.
 */
using UnityEngine;

public class SetInfiniteAmmo : MonoBehaviour
{
    void Start()
    {
        Recycler.Instance.SetInfiniteAmmo();
    }
}
