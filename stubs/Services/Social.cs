// Stand-in for the sign-in, leaderboard and achievement services (UnityEngine.Social,
// UnityEngine.SocialPlatforms and the Google Play Games plug-in): a local user signs in at once;
// reported scores and achievements are kept and printed; the Show*UI calls print what they show.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine;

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
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    /// <summary>A local user that signs in when asked.</summary>
    public class LocalUser : ILocalUser
    {
        public bool authenticated { get; internal set; }
        public void Authenticate(Action<bool> callback)
        {
            // Sign-in never fails or waits here: authenticated is set and the callback gets true
            // before Authenticate returns, while the device services answer later and can refuse.
            authenticated = true;
            callback?.Invoke(true);
        }
    }

    /// <summary>Keeps what is reported: the best score of each board and the achievements' progress.</summary>
    public class Local : ISocialPlatform
    {
        internal LocalUser user = new LocalUser();
        public ILocalUser localUser => user;
        public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = user.authenticated;
            // A signed-in report overwrites the board's stored score, smaller or not, where a
            // leaderboard service keeps the best one.
            if (ok) Scores[board] = score;
            Console.WriteLine("Leaderboard " + board + ": " + score);
            callback?.Invoke(ok);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = user.authenticated;
            if (ok) Achievements[achievementID] = progress;
            Console.WriteLine("Achievement " + achievementID + ": " + progress);
            callback?.Invoke(ok);
        }

        public void ShowAchievementsUI() => Console.WriteLine("Showing achievements: " + Achievements.Count + " unlocked");
        public virtual void ShowLeaderboardUI() => Console.WriteLine("Showing leaderboards");
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new Local();
        public static ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }
}

namespace GooglePlayGames.BasicApi { internal static class Namespace { } }

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();

        /// <summary>Makes this platform the one Social uses.</summary>
        public static PlayGamesPlatform Activate()
        {
            if (!(Social.Active is PlayGamesPlatform)) Social.Active = Instance = new PlayGamesPlatform();
            return Instance;
        }

        public void ShowLeaderboardUI(string leaderboardID) =>
            Console.WriteLine("Showing leaderboard " + leaderboardID + (Scores.TryGetValue(leaderboardID, out long s) ? ": " + s : ": no score"));

        public void SignOut() { user.authenticated = false; Console.WriteLine("Signed out"); }
    }
}
