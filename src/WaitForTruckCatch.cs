/*
 * Sends StepInVerified whenever the recycler's ammo type changes, ignoring the type and colour
 * passed, and unsubscribes on destroy.
 */
using UnityEngine;

public class WaitForTruckCatch : MonoBehaviour
{
    void Start()
    {
        Recycler.Instance.OnAmmoTypeChanged += AmmoTypeChanged;
    }

    void AmmoTypeChanged(BulletPool.BulletType type, Color color)
    {
        SendMessage("StepInVerified");
    }

    void OnDestroy()
    {
        if (Recycler.Instance != null)
            Recycler.Instance.OnAmmoTypeChanged -= AmmoTypeChanged;
    }
}
