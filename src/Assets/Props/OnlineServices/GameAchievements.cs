/*
 * Turns gameplay events into immediate achievement reports. Start subscribes a handler to each
 * static event raised by weapons, abilities, marks and the end of a game, and OnDestroy removes
 * the same handlers so that no event calls a destroyed component. Most handlers report an
 * achievement as complete once a threshold is met. The game-end handler instead reports partial
 * bonus-collector progress. Every report goes through AchievementsConnection.Report, so it is sent
 * at once and not batched.
 */
using Assets.Props.Player;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Props.OnlineServices
{
    public class GameAchievements : Achievements
    {
        /// <summary>
        /// The static events outlive this component, so each += here has a matching -= in
        /// OnDestroy.
        /// </summary>
        private void Start()
        {
            NapalmCloud.OnNapalmCloudEnded += NapalmReporter;
            SuperFreeze.OnFreeze += TimeFreezeReporter;

            MarksGenerator.OnMarkDistribution += GameMarksReporter;
            WinOrLossController.OnGameEnded += GameEndReporter;

            ABigGun.OnBigGunCrateEarned += BigGunCrateEarnedReported;
            ASpecialAbility.OnAbilityCrateEarned += AbilityCrateEarnedReported;

            ExplosiveBullet.OnExplosion += ExplosionReport;
            DOTEffect.OnEnemyKilledByDOT += DamageOverTimeReport;
            PiercingBullet.OnShieldPierced += ShieldPiercedReport;
            DumDumBullet.OnEnemyKickedBack += DumDumReport;
        }

        private void OnDestroy()
        {
            if (NapalmCloud.OnNapalmCloudEnded != null) NapalmCloud.OnNapalmCloudEnded -= NapalmReporter;
            SuperFreeze.OnFreeze -= TimeFreezeReporter;

            MarksGenerator.OnMarkDistribution -= GameMarksReporter;
            WinOrLossController.OnGameEnded -= GameEndReporter;

            ABigGun.OnBigGunCrateEarned -= BigGunCrateEarnedReported;
            ASpecialAbility.OnAbilityCrateEarned -= AbilityCrateEarnedReported;

            ExplosiveBullet.OnExplosion -= ExplosionReport;
            DOTEffect.OnEnemyKilledByDOT -= DamageOverTimeReport;
            PiercingBullet.OnShieldPierced -= ShieldPiercedReport;
            DumDumBullet.OnEnemyKickedBack -= DumDumReport;
        }

        private void DumDumReport()
        {
            AchievementsConnection.Report(Names.Ram);
        }

        private void ShieldPiercedReport()
        {
            AchievementsConnection.Report(Names.Archer);
        }

        private void DamageOverTimeReport(string dotEffectName)
        {
            // Only the acid effect counts.
            if (dotEffectName == AcidBullet.EffectName)
                AchievementsConnection.Report(Names.Chemist);
        }

        /// <summary>
        /// An explosion that touches five or more enemies completes DemolitionMan; four does not.
        /// </summary>
        private void ExplosionReport(int nbEnemiesTouched)
        {
            if (nbEnemiesTouched >= 5)
                AchievementsConnection.Report(Names.DemolitionMan);
        }

        private void BigGunCrateEarnedReported(ABigGun.BigGunType bigGunType)
        {
            AchievementsConnection.Report(Names.HeavyWeapon);
        }

        private void AbilityCrateEarnedReported(ASpecialAbility.SpecialAbilities abilityType)
        {
            AchievementsConnection.Report(Names.HighSkills);
        }

        private void NapalmReporter(Dictionary<Enemy.EnemiesTypes, int> affectedCount)
        {
            // ContainsKey is checked first because the indexer throws for a type the cloud never
            // touched; 30 or more SpiderBaby hits complete SpiderSquasher.
            if (affectedCount.ContainsKey(Enemy.EnemiesTypes.SpiderBaby) && affectedCount[Enemy.EnemiesTypes.SpiderBaby] >= 30)
                AchievementsConnection.Report(Names.SpiderSquasher);
        }

        private void TimeFreezeReporter(Enemy[] frozenEnemies)
        {
            // SingleOrDefault returns null when no Moskitor is frozen and throws if more than one
            // is.
            Enemy enemy = frozenEnemies.SingleOrDefault(frozen => frozen.Type == Enemy.EnemiesTypes.Moskitor);
            // The as cast gives null when the enemy is not a Moskitor instance, and the next check
            // covers that case.
            Moskitor moskitor = enemy as Moskitor;

            // Only a Moskitor that was frozen while in the AttackingWall state counts.
            if (moskitor != null && moskitor.CurrentBehaviour == ABoss.State.AttackingWall)
                AchievementsConnection.Report(Names.CantTouchThis);
        }

        private void GameMarksReporter(int nbMarks)
        {
            // Ten or more marks in one distribution complete Marksman.
            if (nbMarks >= 10)
                AchievementsConnection.Report(Names.Marksman);
        }

        private void GameEndReporter()
        {
            // The in-game bonus total that equals full BonusCollector progress.
            const int BONUS_LEVEL_3_VALUE = 10000;

            Dictionary<string, int> allInGameStats = Stats.Instance.GetAllInGameBonusCount(false);
            // Every counter in the returned dictionary is summed into one total.
            double totalInGameBonusCount = allInGameStats.Sum(pair => pair.Value);

            // Example: 2500 bonuses report 100 * 2500 / 10000 = 25 percent; a total above 10000
            // reports more than 100.
            AchievementsConnection.Report(Names.BonusCollector, 100d * totalInGameBonusCount / BONUS_LEVEL_3_VALUE);
        }
    }
}
