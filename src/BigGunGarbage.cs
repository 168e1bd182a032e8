using UnityEngine;

public class BigGunGarbage : AGarbage
{
    public int NbBigGunAmmo;
}
