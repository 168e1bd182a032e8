using System.Linq;
using Boomlagoon.JSON;
using UnityEngine;

public class WaitForBossGarbageRecycled : MonoBehaviour {
    public string FormatIfUnlockedWeapon;
    public string FormatIfUpgradedWeapon;

    public bool NeedBigGun;

    private string _weaponName;
    private int _upgradeLevel;

    private bool _done;

    void Awake()
    {
        _done = false;
        Story.OnStoryLoaded += StoryLoaded;
    }

    /// <summary>
    /// Outside boss levels this waiter turns itself off. In a boss level it marks an enemy as
    /// pending so spawning is not considered finished.
    /// </summary>
    private void StoryLoaded(JSONObject json)
    {
        // If we are not in a boss level, there's no need to check
        if (!InGameStory.Instance.IsBossLevel(LevelSelector.SelectedLevel))
        {
            enabled = false;
        }
        else
        {
            YAMGEnemiesSpawn.Instance.EnemyWaitingToSpawn();
        }
    }

    void OnDestroy()
    {
        Story.OnStoryLoaded -= StoryLoaded;
    }

	void Update () {
        if (_done)
        {
            return;
        }
        // Once a boss garbage appears, check whether its weapon is a big gun
        // Then, tell the player which weapon they got when the boss dies
        if (BossGarbage.Instance != null && _weaponName == null)
        {
            _weaponName = BossGarbage.Instance.WeaponFullName;
            _upgradeLevel = BossGarbage.Instance.UpgradeLevel;
            // A boss whose weapon type does not match NeedBigGun releases the pending enemy,
            // zeroes regen and stops waiting.
            if (Story.Instance.BigGuns.Any(x => x.Obj["text"].Str == BossGarbage.Instance.WeaponName))
            {
                if (!NeedBigGun)
                {
                    YAMGEnemiesSpawn.Instance.EnemySpawned();
                    enabled = false;

                    MainBase.Instance.RegenOverTime = 0; //The boss's eventual explosion contains its regen rate
                    return;
                }
            }
            else
            {
                if (NeedBigGun)
                {
                    YAMGEnemiesSpawn.Instance.EnemySpawned();
                    enabled = false;
                    MainBase.Instance.RegenOverTime = 0; //The boss's eventual explosion contains its regen rate
                    return;
                }
            }
            SendMessage("StepInVerified", SendMessageOptions.DontRequireReceiver);
        }
        // The message is sent only after the boss is gone, which here counts as recycled.
        if (_weaponName == null || BossGarbage.Instance != null)
        {
            return;
        }
        // The weapon name is written into the next step's text before step out, so it is shown
        // there.
        GetComponent<TutorialStep>().NextStep.TextToSay = string.Format(_upgradeLevel > 0 ? FormatIfUpgradedWeapon : FormatIfUnlockedWeapon, _weaponName);
        SendMessage("StepOutVerified", SendMessageOptions.DontRequireReceiver);
        _done = true;
	}
}
