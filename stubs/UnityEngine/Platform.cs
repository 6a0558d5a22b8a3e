// Stand-in for the Unity engine (scenes and platform services): SceneManager, Social with a local sign-in, Game Center, iOS.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    /// <summary>Runs the scenes that the example registered with Engine.RegisterScene; a load completes on the next frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { Engine.LoadScene(sceneName, mode == LoadSceneMode.Additive); }
        public static bool UnloadScene(string sceneName) { Engine.UnloadScene(sceneName); return true; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        string id { get; }
        bool underage { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public static class GameCenterPlatform
    {
        public static void ShowDefaultAchievementCompletionBanner(bool value) { Debug.Log("GameCenter: achievement banners " + (value ? "on" : "off")); }
    }
}

namespace UnityEngine.iOS
{
    /// <summary>Present so that the scripts' `using UnityEngine.iOS;` resolves; they call nothing in it.</summary>
    public static class Device { }
}

namespace UnityEngine
{
    /// <summary>A local player signs in at once; the best score of each leaderboard is kept in memory.</summary>
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }
            public string userName { get { return "Local Player"; } }
            public string id { get { return "local"; } }
            public bool underage { get { return false; } }
            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Debug.Log("Social: signed in as " + userName);
                callback(true);
            }
        }

        static LocalUser user = new LocalUser();
        static Dictionary<string, long> best = new Dictionary<string, long>();
        public static ILocalUser localUser { get { return user; } }
        public static IReadOnlyDictionary<string, long> bestScores { get { return best; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated) best[board] = best.TryGetValue(board, out long b) ? Math.Max(b, score) : score;
            callback(user.authenticated);
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboards: " + (best.Count == 0 ? "none" : string.Join(", ", best.Select(kv => kv.Key + " " + kv.Value))));
        }

        internal static void ResetStandIn() { user = new LocalUser(); best.Clear(); }
    }
}
