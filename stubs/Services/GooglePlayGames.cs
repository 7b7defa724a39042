// Stand-in for Google Play Games and Unity's Social API: Activate makes the platform Social's, the
// local player signs in, achievement progress and the best score of each leaderboard are kept, and
// the achievement and leaderboard screens are printed.
using System;
using System.Collections.Generic;
using UnityEngine;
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
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active;

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }

        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }

        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance = new PlayGamesPlatform();
        public Dictionary<string, double> progress = new Dictionary<string, double>();
        public Dictionary<string, long> scores = new Dictionary<string, long>();

        public bool authenticated { get; private set; }
        public ILocalUser localUser { get { return this; } }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        /// <summary>
        /// Signs in at once and calls back synchronously with true, whereas the real platform can
        /// fail, show its sign-in screens and answer later.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("Play Games: signed in");
            callback(true);
        }

        public void ReportProgress(string id, double value, Action<bool> callback)
        {
            progress[id] = value;
            Debug.Log("Play Games: achievement " + id + " at " + value + "%");
            callback(true);
        }

        public void IncrementAchievement(string id, int steps, Action<bool> callback)
        {
            double value;
            progress.TryGetValue(id, out value);
            progress[id] = value + steps;
            Debug.Log("Play Games: achievement " + id + " incremented by " + steps);
            callback(true);
        }

        /// <summary>
        /// Keeps the higher of the stored and reported score for each board, and the callback
        /// always gets true.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            scores[board] = scores.TryGetValue(board, out best) ? Math.Max(best, score) : score;
            Debug.Log("Play Games: score " + score + " reported to " + board);
            callback(true);
        }

        /// <summary>
        /// Only logs; the real platform opens its achievements screen, as it does the leaderboard
        /// screen below.
        /// </summary>
        public void ShowAchievementsUI() { Debug.Log("Play Games: achievements shown"); }

        public void ShowLeaderboardUI() { Debug.Log("Play Games: leaderboard shown"); }
    }
}
