using Assets.Props.Player;
using UnityEngine;

public class AnimateBase : MonoBehaviour
{
    public RuntimeAnimatorController BaseAnimator;
    public GameObject Base;

    /// <summary>
    /// The base must be active before an Animator is added to it. The reload zone is reset by hand
    /// here.
    /// </summary>
    void Start()
    {
        Base.SetActive(true);
        // Because I couldn't make animations-triggered events work with AnimatorController
        SpaceShip.Instance.ResetReloadZone();
        var animator = Base.AddComponent<Animator>();
        animator.runtimeAnimatorController = BaseAnimator;
    }
}
