/*
 * Base for the secondary weapons. When the story data loads, each subclass finds its own JSON
 * entry and loads its upgrades. When the kill counter pays out, it spawns an ammo crate with a
 * floating bonus text and raises a static event. The selected weapon is stored in player
 * preferences by its enum name.
 */
using System.Linq;
using Boomlagoon.JSON;
using UnityEngine;
using UnityEngine.UI;

public abstract class ABigGun : AWeapon {
	public enum BigGunType {
		NOTHING,
		SUPERSHOT,
		LASER,
		VULCAIN_GUN,
		ATOMIC_NODE,
		TESLA_GUN
	}

	public delegate void OnBigGunCrateEarnedHandler(BigGunType bigGunType);

	public static event OnBigGunCrateEarnedHandler OnBigGunCrateEarned;

    private void Awake() {
		Story.OnStoryLoaded += StoryLoaded;
	}

	private void StoryLoaded(JSONObject s) {
		// The story must hold an entry whose "text" equals the enum name, such as "LASER", or
		// First throws.
		Json = Story.Instance.BigGuns.First(x => x.Obj["text"].Str == BigGun.ToString()).Obj;
		LoadUpgrades();
	}

	protected override void OnDestroy() {
		base.OnDestroy();
		Story.OnStoryLoaded -= StoryLoaded;
    }

	protected override void GiveReward() {
		GameObject bonusText = Instantiate(ActionBonusGiver.Instance.BonusTextPrefab, ScreenCenter, Quaternion.identity);
		bonusText.transform.SetParent(ActionBonusGiver.Instance.TextParent);

		GameObject reward = Instantiate(RewardPrefab, WorldScreenCenter, Quaternion.identity);
		BigGunGarbage garbage = reward.GetComponentInChildren<BigGunGarbage>();
		// Without a BigGunGarbage child, the bonus text already created keeps its prefab text and
		// no event is raised.
		if (garbage == null)
			return;

		bonusText.GetComponent<Text>().text = string.Format("BIG GUN ROUNDS +{0}", Reward);
		garbage.NbBigGunAmmo = Reward;

		if (OnBigGunCrateEarned != null)
			OnBigGunCrateEarned(BigGun);

	}

	public static BigGunType SelectedBigGun {
		get { 
			return (BigGunType) System.Enum.Parse(typeof(BigGunType), PlayerPrefs.GetString("SecondaryGun", "NOTHING"));
		}
		set { 
			PlayerPrefs.SetString("SecondaryGun", value.ToString());
		}
	}

	public abstract BigGunType BigGun { get; }
}
