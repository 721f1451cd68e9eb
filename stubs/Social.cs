// Plain stand-in for Unity's Social API as its local platform does it: each achievement's progress and
// each leaderboard's best score are kept in memory, and the Show*UI calls print them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Social
    {
        static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        static readonly Dictionary<string, long> leaderboards = new Dictionary<string, long>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = Math.Max(progress, achievements.GetValueOrDefault(achievementID));
            callback(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!leaderboards.TryGetValue(board, out long best) || score > best)
                leaderboards[board] = score;
            callback(true);
        }

        internal static void Forget()
        {
            achievements.Clear();
            leaderboards.Clear();
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Achievements: " + achievements.Count);
            foreach (KeyValuePair<string, double> achievement in achievements)
                Debug.Log("  " + achievement.Key + ": " + achievement.Value + "%" + (achievement.Value >= 100 ? " (unlocked)" : ""));
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboards: " + leaderboards.Count);
            foreach (KeyValuePair<string, long> board in leaderboards)
                Debug.Log("  " + board.Key + ": best " + board.Value);
        }
    }
}
