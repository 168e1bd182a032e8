using UnityEngine;

public class EmptyAmmoOneTime : MonoBehaviour
{
    void Start()
    {
        // Only an empty ammo with no garbage left lets the step start.
        Recycler.Instance.OnAmmoEmpty += delegate
        {
            if (AGarbage.AllGarbages.Count == 0)
            {
                SendMessage("StepInVerified");
            }
        };
    }
}
