using UnityEngine;

/// <summary>
/// Runs SpecificAction at Start when CheckCondition holds.
/// </summary>
public abstract class SpecificFeature : MonoBehaviour
{
    void Start()
    {
        if (CheckCondition())
        {
            SpecificAction();
        }
    }

    protected abstract bool CheckCondition();

    protected abstract void SpecificAction();
}
