/*
 * Garbage whose Recycle override hands this object to Recycler.Instance.
 */
using UnityEngine;

public class SpecialAbilityGarbage : AGarbage
{
    public int NbSpecialAbilityAmmo;

    protected override void Recycle()
    {
        Recycler.Instance.Recycle(this);
    }
}
