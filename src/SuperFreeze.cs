using System.Collections;
using Assets.Props.Player;
using UnityEngine;

/// <summary>
/// Time freeze: going live stops every living enemy for the upgrade's time, then retracts.
/// </summary>
public class SuperFreeze : ASpecialAbility
{
    public delegate void FreezeEvent(Enemy[] frozenEnemies);
    public static event FreezeEvent OnFreeze;

    private float _freezeDuration;

    public override SpecialAbilities SpecialAbilityType
    {
        get { return SpecialAbilities.TIMEFREEZE; }
    }

    public override bool PlayerCanMove()
    {
        return true;
    }

    void SpecialAbilityIsLive()
    {
        // Every ability on the ship hears this event; only the equipped one acts.
        if (!enabled)
            return;

        Rounds--;
        NotifyWeaponFired();

        StartCoroutine(DoFreeze());
    }

    private IEnumerator DoFreeze()
    {
        AudioController.Play("time_freeze");

        Enemy[] frozenEnemies = Enemy.GetAllLivingEnemies();
        Enemy.FreezeAllEnemies();

        if (OnFreeze != null)
            OnFreeze(frozenEnemies);

        yield return new WaitForSeconds(_freezeDuration);

        Enemy.UnFreezeAllEnemies();
        SpaceShip.Instance.RetractSpecialAbility();
    }

    protected override void _doLoadUpgrades()
    {
        // The upgrade sets the freeze length in seconds.
        _freezeDuration = (float)Json["power"].Array[(int)Progression.Number].Number;
    }
}
