using UnityEngine;

public class NapalmShot : ASpecialAbility
{
    public override SpecialAbilities SpecialAbilityType
    {
        get { return SpecialAbilities.NAPALM; }
    }

    public override bool PlayerCanMove()
    {
        return true;
    }

    protected override void _doLoadUpgrades()
    {
    }
}
