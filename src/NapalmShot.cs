using System.Collections;
using Assets.Props.Player;
using UnityEngine;

/// <summary>
/// Napalm: going live shows the cloud; once its animation says it is loaded, the cloud burns the
/// enemies in it for BurnDuration, then it ends and the ability retracts.
/// </summary>
public class NapalmShot : ASpecialAbility
{
    public GameObject NapalmCloudPrefab;
    public float BurnDuration;

    private NapalmCloud _cloud;
    private float _damage;

    protected override void Start()
    {
        base.Start();

        _cloud = Instantiate(NapalmCloudPrefab).GetComponent<NapalmCloud>();
        _cloud.OnCloudLoaded = OnCloudLoaded;
        _cloud.gameObject.SetActive(false);
    }

    public override SpecialAbilities SpecialAbilityType
    {
        get { return SpecialAbilities.NAPALM; }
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

        AudioController.Play("napalm");
        _cloud.Damage = _damage;
        _cloud.gameObject.SetActive(true);
    }

    private void OnCloudLoaded()
    {
        _cloud.Activate();
        StartCoroutine(Burn());
    }

    private IEnumerator Burn()
    {
        yield return new WaitForSeconds(BurnDuration);

        _cloud.Deactivate();
        _cloud.gameObject.SetActive(false);
        SpaceShip.Instance.RetractSpecialAbility();
    }

    protected override void _doLoadUpgrades()
    {
        // The upgrade sets the cloud's damage per interval.
        _damage = (float)Json["power"].Array[(int)Progression.Number].Number;
    }
}
