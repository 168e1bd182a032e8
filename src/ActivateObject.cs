/*
 * Work step that switches Target on when its tutorial step is entered.
 */
using UnityEngine;

public class ActivateObject : WorkStep
{
    public GameObject Target;
    public override void WorkStepIn ()
    {
	    Target.SetActive(true);
    }
}
