using UnityEngine;

public class WaitForScrapsRecycled : MonoBehaviour
{
    /// <summary>
    /// A new handler is added on every physics tick, so the message repeats; the step ignores the
    /// extras.
    /// </summary>
    void FixedUpdate()
    {
        Recycler.Instance.OnAmmoReloaded += delegate
        {
            SendMessage("StepOutVerified", SendMessageOptions.DontRequireReceiver);
        };
    }
}
