/*
 * Unlike other debris, counted in NB_AMMO_INSTANCES; collecting the last one raises
 * OnAllGarbageCollected.
 */
using UnityEngine;

public class AmmoGarbage : AGarbage
{
    public int NbAmmo;
    public int NbMetalFragment;

    protected override void Recycle()
    {
        Recycler.Instance.Recycle(this);
    }
}
