/*
 * Sends a verify message after TimeToWait seconds, each only if its flag is set. StepInVerified is
 * timed from Start and StepOutVerified from the moment the step is entered.
 */
using UnityEngine;

public class WaitTime : WorkStep
{
    public float TimeToWait;

    public bool SendStepInVerified;
    public bool SendStepOutVerified;

    void Start()
    {
        if(SendStepInVerified)
        {
            Invoke("SendStepIn", TimeToWait);
        }
    }

    public override void WorkStepIn()
    {
        if(SendStepOutVerified)
        {
            Invoke("SendStepOut", TimeToWait);
        }
    }

    void SendStepIn()
    {
        SendMessage("StepInVerified", SendMessageOptions.DontRequireReceiver);
    }

    void SendStepOut()
    {
        SendMessage("StepOutVerified", SendMessageOptions.DontRequireReceiver);
    }
}
