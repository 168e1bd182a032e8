/*
 * While the ship is disconnected, sends StepInVerified, StepOutVerified or both every frame, as
 * the two flags choose.
 */
using Assets.Props.Player;
using UnityEngine;

public class WaitForDisconnected : MonoBehaviour
{
    public bool SendStepIn;
    public bool SendStepOut;

    void Update()
    {
        if(SpaceShip.Instance.IsConnected)
        {
            return;
        }
        if(SendStepIn)
        {
            SendMessage("StepInVerified");
        }
        if(SendStepOut)
        {
            SendMessage("StepOutVerified");
        }
    }
}
