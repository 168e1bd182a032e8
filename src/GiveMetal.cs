/// <summary>
/// Work step that adds HowMuch metal to the story on entry and saves it at once.
/// </summary>
public class GiveMetal : WorkStep
{
    public int HowMuch;

    public override void WorkStepIn()
    {
        Story.Instance.MetalAvailable += HowMuch;
        Story.Instance.Save();
    }
}
