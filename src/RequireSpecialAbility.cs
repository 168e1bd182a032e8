using Assets.Props.Player;

/// <summary>
/// Step condition met only while the ship has a special ability.
/// </summary>
public class RequireSpecialAbility : SineQuaNon
{
    public override bool Query()
    {
        return SpaceShip.Instance.CurrentSpecialAbility != null;
    }
}
