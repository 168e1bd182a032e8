/*
 * Samples the ship's position every two seconds, starting one second after Start. It sends
 * StepOutVerified when the position differs from the previous sample, then stores the new one.
 */
using Assets.Props.Player;
using UnityEngine;

public class WaitForCannonMove : MonoBehaviour
{
    private Vector3 _lastPlayerPosition;

    void Start()
    {
        _lastPlayerPosition = SpaceShip.Instance.transform.position;
        InvokeRepeating("DoCheckForMove", 1, 2);
    }

    void DoCheckForMove()
    {
        if(_lastPlayerPosition != SpaceShip.Instance.transform.position)
        {
            SendMessage("StepOutVerified", SendMessageOptions.DontRequireReceiver);
        }
        _lastPlayerPosition = SpaceShip.Instance.transform.position;
    }
}
