/*
 * Posts leaderboard scores to the active Unity Social platform. Awake keeps the component in a
 * static field. The static ReportScore uses that instance to map a leaderboard name to its Android
 * id from the inspector table and then sends the score. Scores are sent only while the local user
 * is authenticated, and the outcome is written to the log.
 */
using Assets.Props.OnlineServices;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using System.Linq;

namespace Assets.Props.OnlineServices
{
    public class LeaderboardsConnection : MonoBehaviour
    {
        /// <summary>
        /// Inspector table of ids for each leaderboard; a name with no entry makes First throw
        /// InvalidOperationException.
        /// </summary>
        public LeaderboardId[] LeaderboardIds;

        private static LeaderboardsConnection _instance;

        private void Awake()
        {
            // ReportScore reads this field, so calling it before any instance has woken fails on a
            // null _instance.
            _instance = this;
        }

        private string GetLeaderboardId(Leaderboards.Names leaderboardName)
        {
            LeaderboardId match = LeaderboardIds.First(leaderboard => leaderboard.Name == leaderboardName);
            return match.AndroidId;
        }

        public void ShowLeaderboardUI()
        {
            Social.ShowLeaderboardUI();
        }

        public static void ReportScore(Leaderboards.Names leaderboardName, Int64 score)
        {
            string leaderboardId = _instance.GetLeaderboardId(leaderboardName);
            _instance.ReportScoreById(leaderboardId, score);
        }

        private void ReportScoreById(string leaderboardID, Int64 score)
        {
            if (SocialServices.IsInitialized())
            {
                try
                {
                    // The callback logs success or failure once the platform answers; an exception
                    // thrown synchronously is caught below and logged instead.
                    Social.ReportScore(score, leaderboardID, success =>
                    {
                        Debug.Log((success ? "Successfully posted " : "Error while postiong ") + "score " + score + " for leaderboard " + leaderboardID);
                    });
                }
                catch (Exception e)
                {
                    Debug.Log("------ ReportScore - EXCEPTION : " + e.ToString());
                }
            }
        }

        /// <summary>
        /// Serializable so that the array can be filled in the inspector; GetLeaderboardId reads
        /// only AndroidId.
        /// </summary>
        [Serializable]
        public struct LeaderboardId
        {
            public Leaderboards.Names Name;
            public string AndroidId;
            public string IosId;
        }
    }
}
