/*
 * Reports platform achievements from game progress. On story load it checks which big guns and
 * special abilities are unlocked, plus level completion and gold medals. On each purchase it
 * recomputes upgrade percentages, and on game completion it reports WorldSaver. Start subscribes
 * only to the singletons that exist at that moment, and OnDestroy unsubscribes the same way.
 */
using Boomlagoon.JSON;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Props.OnlineServices
{
    public class StoryAchievements : Achievements
    {
        void Start() {
            Story.OnStoryLoaded += CheckReportFromStory;
            if (InMenuStory.Instance != null)
                InMenuStory.Instance.OnItemBought += CheckReportItemBoughtEvents;
            if (GameCompleted.Instance != null)
                GameCompleted.Instance.OnGameCompleted += ReportGameCompleted;
        }

        private void OnDestroy() {
            Story.OnStoryLoaded -= CheckReportFromStory;
            if (InMenuStory.Instance != null)
                InMenuStory.Instance.OnItemBought -= CheckReportItemBoughtEvents;
            if (GameCompleted.Instance != null)
                GameCompleted.Instance.OnGameCompleted -= ReportGameCompleted;
        }

        private void ReportGameCompleted() {
            // The second argument is a percentage, as in the upgrade reports below, so 100 marks
            // this one complete.
            AchievementsConnection.Report(Names.WorldSaver, 100);
        }

        void CheckReportFromStory(JSONObject json) {
            ReportWeaponUnlock(ABigGun.BigGunType.SUPERSHOT, Names.Supershot);
            ReportWeaponUnlock(ABigGun.BigGunType.TESLA_GUN, Names.Tesla);
            ReportWeaponUnlock(ABigGun.BigGunType.LASER, Names.Laser);
            ReportWeaponUnlock(ABigGun.BigGunType.VULCAIN_GUN, Names.Vulcain);
            ReportWeaponUnlock(ABigGun.BigGunType.ATOMIC_NODE, Names.AtomicNode);
            // Both overloads look the item up by the enum's name string.
            ReportWeaponUnlock(ASpecialAbility.SpecialAbilities.TIMEFREEZE, Names.TimeFreeze);
            ReportWeaponUnlock(ASpecialAbility.SpecialAbilities.BLAST, Names.Blast);
            ReportWeaponUnlock(ASpecialAbility.SpecialAbilities.JAMMER, Names.Jammer);
            ReportWeaponUnlock(ASpecialAbility.SpecialAbilities.NAPALM, Names.Napalm);
            ReportWeaponUnlock(ASpecialAbility.SpecialAbilities.SECOND_WALL, Names.SecondWall);

            // Same achievement as ReportGameCompleted, here through the one-argument overload.
            if (Story.Instance.HasCompletedAllLevels())
                AchievementsConnection.Report(Names.WorldSaver);

            if (Story.Instance.HasAllGold())
                AchievementsConnection.Report(Names.AllGold);
        }

        private void CheckReportItemBoughtEvents(string boughtItemName) {
            // Ten items in all: six ship upgrades and four special bullet types.
            string[] allUpgrades = new[] {
                SpaceShipUpgrades.AmmoCapId, SpaceShipUpgrades.MainCannonId, SpaceShipUpgrades.RateOfFireId, SpaceShipUpgrades.RecyclerId,
                SpaceShipUpgrades.TechCrewId, SpaceShipUpgrades.VacuumerId,
                SpecialBulletDrop.Types.AcidBullet.ToString(), SpecialBulletDrop.Types.DumDumBullet.ToString(),
                SpecialBulletDrop.Types.ExplosiveBullet.ToString(), SpecialBulletDrop.Types.PiercingBullet.ToString()
            };

            double allUpgradesCount = allUpgrades.Length;
            double upgradesCount = 0;
            double maxedUpgradesCount = 0;

            foreach (var itemName in allUpgrades) {
                JSONObject item = Story.Instance.FindItemNamed(itemName);
                // Unlocked and maxed are counted separately, so a maxed item adds to both counts.
                upgradesCount += Story.Instance.IsUnlocked(item) ? 1 : 0;
                maxedUpgradesCount += Story.Instance.IsMaxLevel(itemName) ? 1 : 0;
            }

            // Percentages over the ten items: 4 unlocked gives 100 * 4 / 10 = 40.
            AchievementsConnection.Report(Names.UpgradeMaster, (100.0 * upgradesCount)/allUpgradesCount);
            AchievementsConnection.Report(Names.FullPower, (100.0 * maxedUpgradesCount)/allUpgradesCount);

            // Buying a special bullet reports its own achievement with a value of 0.
            if (boughtItemName == SpecialBulletDrop.Types.AcidBullet.ToString())
                AchievementsConnection.Report(Names.Chemist, 0);
            
            if (boughtItemName == SpecialBulletDrop.Types.PiercingBullet.ToString())
                AchievementsConnection.Report(Names.Archer, 0);

            if (boughtItemName == SpecialBulletDrop.Types.DumDumBullet.ToString())
                AchievementsConnection.Report(Names.Ram, 0);

            if (boughtItemName == SpecialBulletDrop.Types.ExplosiveBullet.ToString())
                AchievementsConnection.Report(Names.DemolitionMan, 0);
        }

        /// <summary>
        /// Any unlocked big gun also reports the shared HeavyWeapon achievement, so that report
        /// repeats for each unlocked gun on every story load.
        /// </summary>
        private void ReportWeaponUnlock(ABigGun.BigGunType weaponName, Names correspondingAchievementName) {
            JSONObject gun = Story.Instance.FindItemNamed(weaponName.ToString());
            if (Story.Instance.IsUnlocked(gun)) {
                AchievementsConnection.Report(correspondingAchievementName);
                AchievementsConnection.Report(Names.HeavyWeapon);
            }
        }

        /// <summary>
        /// Same as above for special abilities, each unlocked one also reporting HighSkills.
        /// </summary>
        private void ReportWeaponUnlock(ASpecialAbility.SpecialAbilities weaponName, Names correspondingAchievementName) {
            JSONObject gun = Story.Instance.FindItemNamed(weaponName.ToString());
            if (Story.Instance.IsUnlocked(gun)) {
                AchievementsConnection.Report(correspondingAchievementName);
                AchievementsConnection.Report(Names.HighSkills);
            }
        }
    }
}
