/// <summary>
/// Work step that disables the shared RotatingGravity instance on entry, undoing ActivateVacuumer.
/// </summary>
public class DeactivateVacuumer : WorkStep
{
    public override void WorkStepIn()
    {
        RotatingGravity.Instance.enabled = false;
    }
}
