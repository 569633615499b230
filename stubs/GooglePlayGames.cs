// Stand-in for Play Games, the sign-in and leaderboard service, which these machines lack. The local
// player signs in unless a test makes it refuse; it keeps the best reported score of each board.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        // The host makes a new one at each start, signed out.
        public static PlayGamesPlatform Instance { get; set; } = new PlayGamesPlatform();

        public bool refusesSignIn;
        readonly LocalUser user;
        readonly Dictionary<string, long> best = new Dictionary<string, long>();

        public PlayGamesPlatform()
        {
            user = new LocalUser { platform = this };
        }

        public ILocalUser localUser => user;

        public static void Activate() => Social.Active = Instance;

        public void Authenticate(Action<bool> callback, bool silent) => user.Authenticate(callback);

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated && (!best.TryGetValue(board, out long kept) || score > kept))
            {
                best[board] = score;
            }
            callback(user.authenticated);
        }

        public void ShowLeaderboardUI(string board)
        {
            Console.WriteLine("Leaderboard " + board + ": " + (best.TryGetValue(board, out long kept) ? kept.ToString() : "no score"));
        }

        class LocalUser : ILocalUser
        {
            public PlayGamesPlatform platform;
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = !platform.refusesSignIn;
                callback(authenticated);
            }
        }
    }
}

// Only imported by the game's scripts: a placeholder, so that the namespace exists.
namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration { }
}
