using Assets.Props.Player;

/// <summary>
/// Step condition met only while the ship is not connected.
/// </summary>
public class RequireDisconnected : SineQuaNon
{
    public override bool Query()
    {
        return !SpaceShip.Instance.IsConnected;
    }
}
