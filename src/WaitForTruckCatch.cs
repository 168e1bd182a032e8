using UnityEngine;

public class WaitForTruckCatch : MonoBehaviour
{
    void Start()
    {
        // Any change of ammo type counts as a catch.
        Recycler.Instance.OnAmmoTypeChanged += delegate (BulletPool.BulletType type, Color color)
        {
            SendMessage("StepInVerified");
        };
    }
}
