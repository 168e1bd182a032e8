/// <summary>
/// Work step that enables the shared RotatingGravity instance when its step is entered.
/// </summary>
public class ActivateVacuumer : WorkStep {
    public override void WorkStepIn()
    {
        RotatingGravity.Instance.enabled = true;
    }
}
