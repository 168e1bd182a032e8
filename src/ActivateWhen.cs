/*
 * Switches its own game object on whenever ReallyActivate is called.
 */
using UnityEngine;

public class ActivateWhen : MonoBehaviour
{
    public void ReallyActivate(bool yes)
    {
        gameObject.SetActive(true);
    }
}
