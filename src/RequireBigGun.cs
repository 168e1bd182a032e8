/*
 * Step condition met only while the ship has a big gun.
 */
using Assets.Props.Player;

public class RequireBigGun : SineQuaNon
{
    public override bool Query()
    {
        return SpaceShip.Instance.CurrentBigGun != null;
    }
}
