/*
 * Waits until the chosen weapon, big gun or special ability, has fewer rounds than its maximum.
 * Two seconds later it sends StepOutVerified.
 */
using System.Collections;
using Assets.Props.Player;
using UnityEngine;

public class WaitForWeaponFired : MonoBehaviour
{
    public enum WaitType
    {
        None,
        BigGun,
        SpecAb
    }
    public WaitType WaitFor;

    void Update ()
    {
        // CurrentBigGun must be set while WaitFor is BigGun; CurrentSpecialAbility likewise for
        // SpecAb.
        if (WaitFor == WaitType.BigGun && SpaceShip.Instance.CurrentBigGun.Rounds < SpaceShip.Instance.CurrentBigGun.MaxRounds)
        {
            NextStep();
            // Reset to None so the check, and the delayed message, happen only once.
            WaitFor = WaitType.None;
        }
        if (WaitFor == WaitType.SpecAb && SpaceShip.Instance.CurrentSpecialAbility.Rounds < SpaceShip.Instance.CurrentSpecialAbility.MaxRounds)
        {
            NextStep();
            WaitFor = WaitType.None;
        }
    }

    void NextStep()
    {
        StartCoroutine(DoNextStep());
    }

    IEnumerator DoNextStep()
    {
        yield return new WaitForSeconds(2);
        SendMessage("StepOutVerified", SendMessageOptions.DontRequireReceiver);
    }
}
