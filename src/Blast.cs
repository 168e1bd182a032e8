/*
 * Blast special ability. BlastIsLoading clears CanInterruptBG, which blocks movement through
 * PlayerCanMove. BlastIsLive spends a round and spawns BlastPrefab with the damage from the
 * current upgrade. BlastLaunched restores CanInterruptBG and retracts the ability.
 */
using UnityEngine;
using Assets.Props;
using Assets.Props.Player;

public class Blast : ASpecialAbility
{
    public GameObject BlastPrefab;
    private float _hitPointsPerGarbageOnBlast;

    protected override string DeployTrigger
    {
        get { return "TriggerBlast"; }
    }

    public override bool PlayerCanMove()
    {
        return SpaceShip.Instance.CanInterruptBG;
    }

    void BlastIsLoading()
    {
        SpaceShip.Instance.CanInterruptBG = false;
    }

    void BlastIsLive()
    {
        AudioController.Play("blast");
        Rounds--;
        NotifyWeaponFired();

        // create prefab
        GameObject go = Instantiate(BlastPrefab);
        BlastAction blastAction = go.GetComponent<BlastAction>();
        blastAction.HitPointsPerGarbage = _hitPointsPerGarbageOnBlast;
    }

    void BlastLaunched()
    {
        SpaceShip.Instance.CanInterruptBG = true;
        SpaceShip.Instance.RetractSpecialAbility();
    }

    public override SpecialAbilities SpecialAbilityType
    {
        get { return SpecialAbilities.BLAST; }
    }

    protected override void _doLoadUpgrades()
    {
        // Indexes the "power" array by progression level. For example, level 2 reads the third
        // entry.
        _hitPointsPerGarbageOnBlast = (float)Json["power"].Array[(int)Progression.Number].Number;
    }
}
