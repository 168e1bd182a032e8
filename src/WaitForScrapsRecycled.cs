using UnityEngine;

public class WaitForScrapsRecycled : MonoBehaviour
{
    /// <summary>
    /// One handler for the step's life, so each reload sends the message once; the step ignores it
    /// unless it waits.
    /// </summary>
    void Start()
    {
        Recycler.Instance.OnAmmoReloaded += ScrapsRecycled;
    }

    void ScrapsRecycled()
    {
        SendMessage("StepOutVerified", SendMessageOptions.DontRequireReceiver);
    }

    void OnDestroy()
    {
        if (Recycler.Instance != null)
            Recycler.Instance.OnAmmoReloaded -= ScrapsRecycled;
    }
}
