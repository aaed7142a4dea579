// Stand-in for CloudOnce (the cloud sign-in, achievements and leaderboards plugin, not rebuilt):
// Trollpants.CloudOnce.Cloud with the events and calls the game's scripts use. No platform service is
// reached; everything is kept in memory and logged:
// - Initialize(...) signs in when autoSignIn is true (as SignIn below), then raises OnInitializeComplete.
// - SignIn() signs in (IsSignedIn true) and raises OnSignedInChanged(true); when already signed in it
//   does nothing. While the host has HostSignInFails set, it logs the refusal and raises OnSignInFailed
//   instead, and stays signed out.
// - SignOut() signs out and raises OnSignedInChanged(false) (nothing when already signed out).
// - Achievements.X.Unlock() and Leaderboards.LeaderBoard.SubmitScore(n) (Ids.cs) are kept in
//   UnlockedAchievements and SubmittedScores while signed in, and ignored (logged) while signed out.
// - Cloud.Achievements.ShowOverlay() / Cloud.Leaderboards.ShowOverlay() are logged.
// HostSignInFails, UnlockedAchievements, SubmittedScores and Reset are host-only (not CloudOnce's own surface).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Trollpants.CloudOnce
{
    public static class Cloud
    {
        static readonly CloudOverlay achievementsOverlay = new CloudOverlay("achievements");
        static readonly CloudOverlay leaderboardsOverlay = new CloudOverlay("leaderboards");

        public static event Action OnInitializeComplete;
        public static event Action<bool> OnSignedInChanged;
        public static event Action OnSignInFailed;

        public static bool IsSignedIn { get; private set; }

        /// <summary>The achievements service (its overlay).</summary>
        public static CloudOverlay Achievements { get { return achievementsOverlay; } }

        /// <summary>The leaderboards service (its overlay).</summary>
        public static CloudOverlay Leaderboards { get { return leaderboardsOverlay; } }

        /// <summary>Host-only: while true, SignIn is refused (OnSignInFailed) instead of signing in.</summary>
        public static bool HostSignInFails { get; set; }

        /// <summary>Host-only: ids of the unlocked achievements.</summary>
        public static readonly HashSet<string> UnlockedAchievements = new HashSet<string>();

        /// <summary>Host-only: each leaderboard's submitted scores, in order.</summary>
        public static readonly Dictionary<string, List<long>> SubmittedScores = new Dictionary<string, List<long>>();

        public static void Initialize(bool cloudSaveEnabled, bool autoSignIn, bool autoCloudLoad)
        {
            Debug.Log("CloudOnce: initialised (cloud save " + cloudSaveEnabled + ", auto sign-in " + autoSignIn + ")");
            if (autoSignIn) SignIn();
            if (OnInitializeComplete != null) OnInitializeComplete();
        }

        public static void SignIn()
        {
            if (IsSignedIn) return;
            if (HostSignInFails)
            {
                Debug.Log("CloudOnce: sign-in refused");
                if (OnSignInFailed != null) OnSignInFailed();
                return;
            }
            IsSignedIn = true;
            Debug.Log("CloudOnce: signed in");
            if (OnSignedInChanged != null) OnSignedInChanged(true);
        }

        public static void SignOut()
        {
            if (!IsSignedIn) return;
            IsSignedIn = false;
            Debug.Log("CloudOnce: signed out");
            if (OnSignedInChanged != null) OnSignedInChanged(false);
        }

        /// <summary>Host-only: signed out, nothing kept, no subscribers, sign-in succeeds again.</summary>
        public static void Reset()
        {
            IsSignedIn = HostSignInFails = false;
            UnlockedAchievements.Clear();
            SubmittedScores.Clear();
            OnInitializeComplete = null;
            OnSignedInChanged = null;
            OnSignInFailed = null;
        }

        internal static void Unlock(string achievementId)
        {
            if (!IsSignedIn)
            {
                Debug.Log("CloudOnce: not signed in; achievement " + achievementId + " not unlocked");
                return;
            }
            if (UnlockedAchievements.Add(achievementId)) Debug.Log("CloudOnce: achievement unlocked: " + achievementId);
        }

        internal static void Submit(string leaderboardId, long score)
        {
            if (!IsSignedIn)
            {
                Debug.Log("CloudOnce: not signed in; score " + score + " not submitted to " + leaderboardId);
                return;
            }
            List<long> scores;
            if (!SubmittedScores.TryGetValue(leaderboardId, out scores)) SubmittedScores[leaderboardId] = scores = new List<long>();
            scores.Add(score);
            Debug.Log("CloudOnce: score " + score + " submitted to " + leaderboardId);
        }

        internal static void Overlay(string which)
        {
            Debug.Log("CloudOnce: " + which + " overlay shown");
        }
    }

    /// <summary>A cloud service as far as the game uses it: its overlay.</summary>
    public sealed class CloudOverlay
    {
        readonly string which;

        internal CloudOverlay(string which) { this.which = which; }

        public void ShowOverlay() { Cloud.Overlay(which); }
    }
}
