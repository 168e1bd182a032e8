/*
 * Derives achievement progress from the player's stats. Start subscribes to Stats.OnStatsUpdated
 * and reports metal progress once. Each later stat update goes through CheckReportFromStat, which
 * passes the key to the bonus, mark and enemy checks and then switches on a few exact keys.
 * Progress is sent as a percentage of a fixed target, so any total above the target is sent as
 * more than 100. Kill and back-stab progress go through the batch; the rest is reported at once.
 */
using Assets.Props.OnlineServices;
using Assets.Props.Player;
using System;
using UnityEngine;

namespace Assets.Props.OnlineServices
{
    public class StatAchievements : Achievements
    {
        /// <summary>
        /// Counts GhostShark kill updates since the last BulletMiss; after GhostKiller is reported
        /// it is set far below zero so the threshold is not reached again.
        /// </summary>
        private int _ghostSharkStreak;
        
        private void Start()
        {
            Stats.Instance.OnStatsUpdated += CheckReportFromStat;
            // Metal progress is reported only here at start, not on stat updates.
            MetalReport();
        }

        private void OnDestroy()
        {
            // Unsubscribes only when Stats.Instance is not null at destroy time.
            if(Stats.Instance != null) Stats.Instance.OnStatsUpdated -= CheckReportFromStat;
        }

        private void MetalReport()
        {
            Int64 metalCollected = Stats.Instance.GetMetalCount(false);
            const int CAREER_START_VALUE = 1000;
            const int GOOD_RECYCLER_VALUE = 10000;
            const int WARLORD_VALUE = 100000;

            // Example: 2500 metal reports 250, 25 and 2.5 percent for the three targets.
            AchievementsConnection.Report(Names.CarrerStart, 100d * metalCollected / CAREER_START_VALUE);
            AchievementsConnection.Report(Names.GoodRecycler, 100d * metalCollected / GOOD_RECYCLER_VALUE);
            AchievementsConnection.Report(Names.Warlord, 100d * metalCollected / WARLORD_VALUE);
        }

        private void CheckReportFromStat(string statKey, int previousTotalValue, int newTotalValue, int previousGameValue, int newGameValue)
        {
            // These three checks run for every key, before the switch on exact keys.
            ReportInGameBonusAchievements(statKey, newTotalValue);
            ReportMarkRelatedAchievements(statKey, newTotalValue);
            ReportSpecificEnemyAchievements(statKey);

            switch (statKey)
            {
                case "EnemiesKilled":
                    ReportKillRelated(newTotalValue);
                    break;
                case "HiddenJellyfishKillsKey":
                    // Fisherman targets 20 kills, so a total of 5 reports 25 percent.
                    AchievementsConnection.Report(Names.Fisherman, 100d * newTotalValue / 20);
                    break;
                case "GreenCellDuplications":
                    // Mitosis targets 100 duplications, so the total equals the percentage.
                    AchievementsConnection.Report(Names.Mitosis, 100d * newTotalValue / 100);
                    break;
                case "GunFacOpened":
                    // ShoppingAddict targets 10 openings, so 3 reports 30 percent.
                    AchievementsConnection.Report(Names.ShoppingAddict, 100d * newTotalValue / 10);
                    break;
            }
        }

        private void ReportInGameBonusAchievements(string statKey, int newTotalValue)
        {
            const string BACK_STAB_ENDING = "BOUNCEKILL";
            const int BACK_STAB_TOTAL_COUNTS = 1000;

            bool isInGameBonusStat = statKey.StartsWith("IGB_");
            // The key must start with IGB_ and end with BOUNCEKILL; a total of 250 queues 25
            // percent of the 1000 target.
            if (isInGameBonusStat && statKey.EndsWith(BACK_STAB_ENDING)) AchievementsConnection.AddToBatchReport(Names.BackStabber, 100d * newTotalValue / BACK_STAB_TOTAL_COUNTS);
        }

        private void ReportMarkRelatedAchievements(string statKey, int newTotalValue)
        {
            const string MARK_ARACHNOPHOBIC_ENDING = "Arachnophobic";
            const string MARK_EXTERMINATOR_ENDING = "Exterminator";
            const string MARK_PRO_PROTECTOR_ENDING = "Pro Protector";

            const int ARACHNOPHOBIC_TOTAL_COUNTS = 10;
            const int EXTERMINATOR_TOTAL_COUNTS = 10;
            const int PRO_PROTECTOR_TOTAL_COUNTS = 5;

            // Each mark key must start with Mark_ and end with one of the three endings above; the
            // Pro Protector ending contains a space.
            bool isMarkStat = statKey.StartsWith("Mark_");
            // Example: an Arachnophobic total of 3 reports 30 percent, while 3 Pro Protector marks
            // report 60 because that target is only 5.
            if (isMarkStat && statKey.EndsWith(MARK_ARACHNOPHOBIC_ENDING)) AchievementsConnection.Report(Names.Arachnophobic, 100d * newTotalValue / ARACHNOPHOBIC_TOTAL_COUNTS);
            if (isMarkStat && statKey.EndsWith(MARK_EXTERMINATOR_ENDING)) AchievementsConnection.Report(Names.Exterminator, 100d * newTotalValue / EXTERMINATOR_TOTAL_COUNTS);
            if (isMarkStat && statKey.EndsWith(MARK_PRO_PROTECTOR_ENDING)) AchievementsConnection.Report(Names.ProProtector, 100d * newTotalValue / PRO_PROTECTOR_TOTAL_COUNTS);
        }

        private void ReportSpecificEnemyAchievements(string statKey)
        {
            // A BulletMiss key resets the streak to zero, including from the value set after
            // GhostKiller was reported.
            if (statKey == "BulletMiss") _ghostSharkStreak = 0;
            // Enemy kill keys are matched by the enemy type's enum name as a prefix and Killed as
            // a suffix.
            bool isKilledStat = statKey.EndsWith("Killed");

            if (isKilledStat && statKey.StartsWith(Enemy.EnemiesTypes.BigBecky.ToString()))
                AchievementsConnection.Report(Names.BigBecky);

            if (isKilledStat && statKey.StartsWith(Enemy.EnemiesTypes.GhostShark.ToString()))
                _ghostSharkStreak += 1;
            // The threshold is checked on every update, not only on GhostShark kills.
            if (_ghostSharkStreak >= 10)
            {
                AchievementsConnection.Report(Names.GhostKiller);
                // Moves the streak a million updates below the threshold, so GhostKiller is not
                // reported again unless a BulletMiss resets the streak.
                _ghostSharkStreak = -1000000;
            }
        }

        private void ReportKillRelated(int newTotalKills)
        {
            const int SERGEANT_VALUE = 1000;
            const int CAPTAIN_VALUE = 10000;
            const int COLONEL_VALUE = 50000;
            const int GENERAL_VALUE = 100000;

            // Any non-negative total passes this test, so every EnemiesKilled update queues
            // FirstKill as complete.
            if(newTotalKills >= 0) AchievementsConnection.AddToBatchReport(Names.FirstKill);
            // Example: 2500 kills queue 250, 25, 5 and 2.5 percent for the four ranks; the batch
            // keeps only the highest value for each name.
            AchievementsConnection.AddToBatchReport(Names.Seargent, 100d * newTotalKills / SERGEANT_VALUE);
            AchievementsConnection.AddToBatchReport(Names.Captain, 100d * newTotalKills / CAPTAIN_VALUE);
            AchievementsConnection.AddToBatchReport(Names.Colonel, 100d * newTotalKills / COLONEL_VALUE);
            AchievementsConnection.AddToBatchReport(Names.General, 100d * newTotalKills / GENERAL_VALUE);
        }
    }
}
