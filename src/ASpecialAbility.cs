/*
 * Base class for special abilities, built on the weapon base. Each instance subscribes to story
 * loading in Awake and unsubscribes in OnDestroy. Once the story loads, it finds its own
 * configuration entry, the one whose "text" equals the enum name, and loads its upgrades from it.
 * Its reward spawns a crate and a bonus text at the screen center, hands the crate the reward
 * amount as ammo, and announces the crate. The player's chosen ability is saved in PlayerPrefs as
 * the enum name.
 */
using System.Linq;
using Assets.Props.Player;
using Boomlagoon.JSON;
using UnityEngine;

public abstract class ASpecialAbility : AWeapon
{
    #region events
    public delegate void OnAbilityCrateEarnedHandler(SpecialAbilities abilityType);
    public static event OnAbilityCrateEarnedHandler OnAbilityCrateEarned;
    #endregion

    public enum SpecialAbilities
    {
        NOTHING = 0,
        BLAST,
        NAPALM,
        TIMEFREEZE,
        SECOND_WALL,
        JAMMER
    }

    public abstract SpecialAbilities SpecialAbilityType { get; }

    protected override string DeployTrigger
    {
        get { return "TriggerSA"; }
    }

    protected override string FiringBool
    {
        get { return "DoingSA"; }
    }

    void Awake()
    {
        Story.OnStoryLoaded += StoryLoaded;
    }


    private void StoryLoaded(JSONObject s)
    {
        // First throws if no entry's "text" matches the enum name. Json is assigned before
        // LoadUpgrades, and the subclasses' _doLoadUpgrades read from Json.
        Json = Story.Instance.SpecialAbilities.First(x => x.Obj["text"].Str == SpecialAbilityType.ToString()).Obj;
        LoadUpgrades();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        Story.OnStoryLoaded -= StoryLoaded;
    }

    protected override void GiveReward()
    {
        var go = Instantiate(ActionBonusGiver.Instance.BonusTextPrefab, ScreenCenter, Quaternion.identity);
        go.transform.SetParent(ActionBonusGiver.Instance.TextParent);

        var crate = Instantiate(RewardPrefab, WorldScreenCenter, Quaternion.identity);

        var garbage = crate.GetComponentInChildren<SpecialAbilityGarbage>();
        // If the crate has no SpecialAbilityGarbage, the bonus text stays with its prefab text and
        // OnAbilityCrateEarned is not raised.
        if (garbage == null)
            return;

        go.GetComponent<UnityEngine.UI.Text>().text = string.Format("SPEC AB ROUNDS +{0}", Reward);
        garbage.NbSpecialAbilityAmmo = Reward;

        if (OnAbilityCrateEarned != null)
            OnAbilityCrateEarned(SpecialAbilityType);
    }

    public static SpecialAbilities SelectedSpecialAbility
    {
        // With no saved key this returns NOTHING. A saved string that is not an enum name makes
        // Enum.Parse throw.
        get { return (SpecialAbilities)System.Enum.Parse(typeof(SpecialAbilities), PlayerPrefs.GetString("SpecialAbility", "NOTHING")); }
        set { PlayerPrefs.SetString("SpecialAbility", value.ToString()); }
    }
}
