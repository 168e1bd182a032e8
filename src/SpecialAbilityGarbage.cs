using UnityEngine;

public class SpecialAbilityGarbage : AGarbage
{
    public int NbSpecialAbilityAmmo;
}
