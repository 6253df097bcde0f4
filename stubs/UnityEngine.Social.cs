// Stand-in for Unity's social API (UnityEngine.Social) as backed by Google Play Games: sign-in,
// achievements and leaderboards. Sign-in succeeds unless a test sets SignInFailsForTests; what is
// reported is kept in public lists and printed; the Show...UI calls print.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    // The player on this device.
    public sealed class LocalUser
    {
        public bool authenticated { get; private set; }

        // Answers inside the call.
        public void Authenticate(Action<bool> callback)
        {
            authenticated = !Social.SignInFailsForTests;
            Console.WriteLine("[Social] sign-in " + (authenticated ? "succeeded" : "failed"));
            if (callback != null) callback(authenticated);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        // Test control: the next Authenticate fails.
        public static bool SignInFailsForTests = false;

        // What was reported while signed in: (achievement id, progress) and (leaderboard id, score).
        public static readonly List<(string id, double progress)> ReportedAchievements = new List<(string id, double progress)>();
        public static readonly List<(string board, long score)> ReportedScores = new List<(string board, long score)>();

        public static LocalUser localUser { get; } = new LocalUser();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (localUser.authenticated) ReportedAchievements.Add((achievementID, progress));
            Console.WriteLine("[Social] achievement " + achievementID + " " + progress + (localUser.authenticated ? "" : " (not signed in)"));
            if (callback != null) callback(localUser.authenticated);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated) ReportedScores.Add((board, score));
            Console.WriteLine("[Social] score " + score + " to " + board + (localUser.authenticated ? "" : " (not signed in)"));
            if (callback != null) callback(localUser.authenticated);
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("[Social] achievements shown");
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("[Social] leaderboard shown");
        }
    }
}
