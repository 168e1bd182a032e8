/*
 * Lists the achievement names that the reporting code uses as keys. GameAchievements and
 * StatAchievements derive from this component to use the names directly, and
 * AchievementsConnection maps each name to a platform id through its inspector table.
 */
using UnityEngine;

namespace Assets.Props.OnlineServices
{
    public class Achievements : MonoBehaviour
    {
        /// <summary>
        /// None comes first, so it is the default value of any Names field, including
        /// AchievementId.Name in an inspector entry that was never set.
        /// </summary>
        public enum Names
        {
            None,
            Supershot,
            Tesla,
            Laser,
            Vulcain,
            AtomicNode,
            TimeFreeze,
            Jammer,
            Blast,
            Napalm,
            SecondWall,
            FirstKill,
            Seargent,
            Captain,
            Colonel,
            General,
            UpgradeMaster,
            FullPower,
            BigBecky,
            WorldSaver,
            AllGold,
            GhostKiller,
            Arachnophobic,
            CantTouchThis,
            SpiderSquasher,
            Marksman,
            Exterminator,
            BonusCollector,
            BackStabber,
            ProProtector,
            CarrerStart,
            GoodRecycler,
            Warlord,
            Chemist,
            Archer,
            Ram,
            DemolitionMan,
            HeavyWeapon,
            HighSkills,
            Mitosis,
            Fisherman,
            ShoppingAddict
        }
    }
}
