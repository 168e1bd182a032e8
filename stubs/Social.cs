// Stand-in for Unity's Social API and the Google Play Games plug-in: a sign-in service that signs in at once and records what is reported.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }

    /// <summary>
    /// A user that is signed in as soon as it asks.
    /// </summary>
    public class LocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("Social: signed in");
            if (callback != null)
            {
                callback(true);
            }
        }

        public void SignOut()
        {
            authenticated = false;
            Debug.Log("Social: signed out");
        }
    }

    /// <summary>
    /// The platform Social uses until another is made active.
    /// </summary>
    public class LocalPlatform : ISocialPlatform
    {
        private readonly LocalUser _localUser = new LocalUser();

        public ILocalUser localUser
        {
            get { return _localUser; }
        }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// Reports are kept here whichever platform is active, and always succeed.
    /// </summary>
    public static class Social
    {
        /// <summary>
        /// The last progress reported for each achievement ID.
        /// </summary>
        public static readonly Dictionary<string, double> ReportedProgress = new Dictionary<string, double>();

        /// <summary>
        /// The scores reported for each leaderboard ID, in order.
        /// </summary>
        public static readonly Dictionary<string, List<long>> ReportedScores = new Dictionary<string, List<long>>();

        public static ISocialPlatform Active { get; set; } = new LocalPlatform();

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Social.ReportProgress(" + achievementID + ", " + progress + ")");
            ReportedProgress[achievementID] = progress;
            if (callback != null)
            {
                callback(true);
            }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Social.ReportScore(" + score + ", " + board + ")");
            List<long> scores;
            if (!ReportedScores.TryGetValue(board, out scores))
            {
                scores = new List<long>();
                ReportedScores[board] = scores;
            }
            scores.Add(score);
            if (callback != null)
            {
                callback(true);
            }
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Social.ShowAchievementsUI()");
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Social.ShowLeaderboardUI()");
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform _instance;

        private readonly LocalUser _localUser = new LocalUser();

        public ILocalUser localUser
        {
            get { return _localUser; }
        }

        /// <summary>
        /// Makes the one Play Games platform Social.Active and returns it.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            if (_instance == null)
            {
                _instance = new PlayGamesPlatform();
            }
            UnityEngine.Social.Active = _instance;
            UnityEngine.Debug.Log("PlayGamesPlatform activated");
            return _instance;
        }

        public void SignOut()
        {
            _localUser.SignOut();
        }
    }
}
