using UnityEngine;

public class AmmoGarbage : AGarbage
{
    public int NbAmmo;
    public int NbMetalFragment;
}
