/*
 * Sends achievement progress to the active Unity Social platform, either at once through Report or
 * later through AddToBatchReport. Awake stores the component in a static field, so every static
 * method needs an instance to have woken first. Report looks up the Android id for a name in the
 * inspector table and sends the percentage only while the local user is authenticated. Batched
 * values are held per name, keeping the highest. They are flushed one second after start, then
 * every ten seconds, and once more when the component is destroyed.
 */
using Assets.Props.OnlineServices;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Props.OnlineServices
{
    public class AchievementsConnection : MonoBehaviour
    {
        /// <summary>
        /// Inspector table that maps each name to its ids; a name with no entry makes First throw
        /// InvalidOperationException.
        /// </summary>
        public AchievementId[] AchievementIds;
        
        /// <summary>
        /// Pending batched progress, one entry per name, holding the highest percentage seen since
        /// the last flush.
        /// </summary>
        private readonly Dictionary<Achievements.Names, double> _toReport = new Dictionary<Achievements.Names, double>();
        private static AchievementsConnection _instance;

        private void Awake()
        {
            _instance = this;
        }

        private void Start()
        {
            // Calls SendBatchReport by name after one second, then every ten seconds.
            InvokeRepeating("SendBatchReport", 1, 10);
        }

        private void OnDestroy()
        {
            // Flushes what is still pending so that the last queued progress is sent before the
            // component goes away.
            SendBatchReport();
        }

        private string GetAchievementId(Achievements.Names achievementName)
        {
            AchievementId match = AchievementIds.First(achievement => achievement.Name == achievementName);
            return match.AndroidId;
        }

        public void ShowAchievementsUI()
        {
            Social.ShowAchievementsUI();
        }

        public static void GetAchievementProgress()
        {
        }

        private void SendBatchReport()
        {
            foreach (var toReport in _toReport)
            {
                Report(toReport.Key, toReport.Value);
            }
            // Entries are cleared whether or not ReportById sent them, so progress batched while
            // the user is not authenticated is discarded.
            _toReport.Clear();
        }

        

        public static void AddToBatchReport(Achievements.Names achievementName)
        {
            // With no percentage given, the achievement is queued as complete at 100.
            AddToBatchReport(achievementName, 100);
        }

        public static void AddToBatchReport(Achievements.Names achievementName, double newPercentage)
        {
            // Example: queuing Seargent at 12 and then at 9 keeps 12; a later 15 replaces it.
            if (!_instance._toReport.ContainsKey(achievementName)) _instance._toReport.Add(achievementName, newPercentage);
            else if (_instance._toReport[achievementName] < newPercentage) _instance._toReport[achievementName] = newPercentage;
        }

        public static void Report(Achievements.Names achievementName)
        {
            Report(achievementName, 100);
        }

        public static void Report(Achievements.Names achievementName, double newPercentage)
        {
            string achievementId = _instance.GetAchievementId(achievementName);
            _instance.ReportById(achievementId, newPercentage);
        }

        private void ReportById(string achievementId, double newPercentage)
        {
            // When the local user is not authenticated, nothing is sent and the call simply
            // returns.
            if (SocialServices.IsInitialized())
            {
                try
                {
                    // The completion callback ignores its result; only exceptions thrown
                    // synchronously are caught and logged below.
                    Social.ReportProgress(achievementId, newPercentage, success => { });
                }
                catch (Exception e)
                {
                    Debug.Log("------ ReportScore - EXCEPTION : " + e.ToString());
                }
            }
        }

        /// <summary>
        /// Serializable so that the array can be edited in the inspector; GetAchievementId reads
        /// only AndroidId.
        /// </summary>
        [Serializable]
        public struct AchievementId
        {
            public Achievements.Names Name;
            public string AndroidId;
            public string IosId;
        }
    }
}
