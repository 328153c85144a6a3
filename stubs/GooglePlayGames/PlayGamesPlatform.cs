// Stands in for Google Play Games sign-in and leaderboards, which can't be had here, written from what
// PSActivate and ShowLeaderBoard call. Sign-in succeeds; each leaderboard keeps its best score.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        readonly Dictionary<string, long> best = new Dictionary<string, long>();
        public ILocalUser localUser { get; } = new BasicApi.PlayGamesLocalUser();

        // Makes it the active platform, which then stays with its user and scores.
        public static PlayGamesPlatform Activate()
        {
            if (!(Social.Active is PlayGamesPlatform)) Social.Active = new PlayGamesPlatform();
            return (PlayGamesPlatform)Social.Active;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!best.TryGetValue(board, out var kept) || score > kept) best[board] = score;
            callback(true);
        }

        public void ShowLeaderboardUI(string board) =>
            Debug.Log("Leaderboard " + board + ": " + (best.TryGetValue(board, out var kept) ? kept : 0));
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("Signed in to Play Games");
            callback(true);
        }
    }
}
