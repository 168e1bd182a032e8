using UnityEngine;

public class SecondWall : ASpecialAbility
{
    public override SpecialAbilities SpecialAbilityType
    {
        get { return SpecialAbilities.SECOND_WALL; }
    }

    public override bool PlayerCanMove()
    {
        return true;
    }

    protected override void _doLoadUpgrades()
    {
    }
}
