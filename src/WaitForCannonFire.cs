/*
 * Flags the cannon as fired once any Bullet exists, checking every frame. From one second after
 * start it sends StepOutVerified once per second while the flag is set.
 */
using UnityEngine;

public class WaitForCannonFire : MonoBehaviour
{
    bool _fired;

    void Start ()
    {
        InvokeRepeating("DoCheckFire", 1, 1);
    }

    void Update()
    {
        if (FindObjectsOfType<Bullet>().Length > 0)
        {
            _fired = true;
        }
    }

    void DoCheckFire()
    {
        if (_fired)
        {
            SendMessage("StepOutVerified", SendMessageOptions.DontRequireReceiver);
        }
    }
}
