/*
 * Posts three scores from Stats to the leaderboards when the component starts: total kills and
 * total metal, both fetched with false, and metal fetched with true for the per-game board.
 */
using Assets.Props.Player;
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

namespace Assets.Props.OnlineServices
{
    public class Leaderboards : MonoBehaviour
    {
        public enum Names
        {
            TotalKills,
            MetalCollected,
            MetalCollectedPerGame
        }

        private void Start()
        {
            // Returns without posting when the local user is not authenticated, and nothing here
            // tries again later.
            if (!SocialServices.IsInitialized()) return;

            LeaderboardsConnection.ReportScore(Names.TotalKills, Stats.Instance.GetKillCount(false));
            LeaderboardsConnection.ReportScore(Names.MetalCollected, Stats.Instance.GetMetalCount(false));
            LeaderboardsConnection.ReportScore(Names.MetalCollectedPerGame, Stats.Instance.GetMetalCount(true));
        }
    }
}
