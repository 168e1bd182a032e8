using Assets.Props.Init;
using UnityEngine.UI;

/// <summary>
/// Feature whose condition holds when the game mode target equals IfTargetIs. Its action switches
/// this object's Selectable to colour-tint transitions and leaves objects without one alone.
/// </summary>
public class TintTransitionFeature : SpecificFeature
{
    public GameMode.TargetGroups IfTargetIs;

    protected override bool CheckCondition()
    {
        return GameMode.Target == IfTargetIs;
    }

    protected override void SpecificAction()
    {
        var selectable = GetComponent<Selectable>();
        if(selectable != null)
        {
            selectable.transition = Selectable.Transition.ColorTint;
        }
    }
}
