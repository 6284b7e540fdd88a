// Stand-in for the Unity engine's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): a
// sign-in and leaderboard service with no server. It signs in a local user, keeps the best score
// per board and prints them where the leaderboard would show.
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
}

namespace UnityEngine
{
    public static class Social
    {
        private sealed class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }
            public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
        }

        private static LocalUser user = new LocalUser();
        /// <summary>The best score reported to each board.</summary>
        public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

        public static ILocalUser localUser { get { return user; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!user.authenticated) { callback(false); return; }
            if (!Scores.TryGetValue(board, out long best) || score > best) Scores[board] = score;
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboard:" + (Scores.Count == 0 ? " no scores" : ""));
            foreach (var entry in Scores) Debug.Log("  " + entry.Key + ": " + entry.Value);
        }

        /// <summary>Signs the user out and forgets the scores (a fresh start).</summary>
        public static void Reset() { user = new LocalUser(); Scores.Clear(); }
    }
}
