/*
 * Metal debris; once the ship touches it, the Recycler receives it with its NbMetal.
 */
using UnityEngine;

public class MetalGarbage : AGarbage
{
    public int NbMetal;

    protected override void Recycle()
    {
        Recycler.Instance.Recycle(this);
    }
}
