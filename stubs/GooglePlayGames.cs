// Stand-in for the Google Play Games sign-in service (not on these machines): signs in the local player
// named by PLAYGAMES_PLAYER_NAME (default "Player") and keeps reported scores and achievements.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static PlayGamesPlatform Instance { get; private set; }

        public static PlayGamesPlatform Activate()
        {
            Instance = Instance ?? new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            // The score stays in memory and the callback gets true at once; the real service
            // reports to the server.
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            callback(true);
        }

        public void ShowLeaderboardUI(string board)
        {
            Debug.Log("Leaderboard " + board + ": " + (scores.TryGetValue(board, out long score) ? user.userName + " " + score : "no score"));
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Achievements: " + string.Join(", ", achievements.Select(a => a.Key + " " + a.Value + "%")));
        }

        public void SignOut()
        {
            user.authenticated = false;
        }
    }

    class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; set; }

        public string userName
        {
            get { return Environment.GetEnvironmentVariable("PLAYGAMES_PLAYER_NAME") ?? "Player"; }
        }

        public string id
        {
            get { return authenticated ? userName : string.Empty; }
        }

        public bool underage
        {
            get { return false; }
        }

        public void Authenticate(Action<bool> callback)
        {
            // Sign-in always succeeds at once here; the real service can fail.
            authenticated = true;
            callback(true);
        }
    }
}
