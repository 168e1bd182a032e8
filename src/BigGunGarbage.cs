/*
 * Debris handed with its NbBigGunAmmo to the Recycler once the ship touches it.
 */
using UnityEngine;

public class BigGunGarbage : AGarbage
{
    public int NbBigGunAmmo;

    protected override void Recycle()
    {
        Recycler.Instance.Recycle(this);
    }
}
