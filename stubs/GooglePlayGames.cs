// Stand-in for Google Play Games (GooglePlayGames): a local player who signs in at once, and boards
// that keep each board's best score for the run of the program. No network.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled;
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
        readonly Dictionary<string, long> boards = new Dictionary<string, long>();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!authenticated)
            {
                callback(false);
                return;
            }
            boards[board] = Math.Max(score, boards.GetValueOrDefault(board));
            callback(true);
        }

        public void ShowLeaderboardUI(string board) =>
            Console.WriteLine("leaderboard " + board + ": " + (boards.TryGetValue(board, out var best) ? "local player " + best : "no scores"));
    }
}
