/*
 * Listens for the recycler's ammo-empty event and sends StepInVerified to the step on this object,
 * but only once no garbage remains.
 */
using UnityEngine;

public class EmptyAmmoOneTime : MonoBehaviour
{
    void Start()
    {
        Recycler.Instance.OnAmmoEmpty += AmmoEmpty;
    }

    void AmmoEmpty()
    {
        if (AGarbage.AllGarbages.Count == 0)
        {
            SendMessage("StepInVerified");
        }
    }

    void OnDestroy()
    {
        if (Recycler.Instance != null)
            Recycler.Instance.OnAmmoEmpty -= AmmoEmpty;
    }
}
