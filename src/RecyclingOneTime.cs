using Assets.Props.Player;
using UnityEngine;

public class RecyclingOneTime : MonoBehaviour
{
    public GameObject Base;

    /// <summary>
    /// Hides the base and removes the reload zone.
    /// </summary>
    void Start()
    {
        Base.SetActive(false);
        // Because I couldn't make animations-triggered events work with AnimatorController
        SpaceShip.Instance.NoReloadZone();
    }
}
