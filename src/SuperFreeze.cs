using UnityEngine;

public class SuperFreeze : ASpecialAbility
{
    public delegate void FreezeEvent(Enemy[] frozenEnemies);
    public static event FreezeEvent OnFreeze;

    public override SpecialAbilities SpecialAbilityType
    {
        get { return SpecialAbilities.TIMEFREEZE; }
    }

    public override bool PlayerCanMove()
    {
        return true;
    }

    protected override void _doLoadUpgrades()
    {
    }
}
