/// <summary>
/// When jammed, halves ScreenTravelTimeFactor and recomputes speed; it unsubscribes on destruction
/// so the event no longer calls it.
/// </summary>
public class Narval : ExplodingPiecesEnemy
{
    protected void Start()
    {
        base.Start();
        Jammer.OnJammed += Jammed;
    }

    void OnDestroy()
    {
        Jammer.OnJammed -= Jammed;
    }

    void Jammed()
    {
        ScreenTravelTimeFactor /= 2;
        RecomputeSpeed();
    }
}
