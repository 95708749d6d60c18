// Stand-in for the EasyMobile plug-in: ads that are always ready and only print, a leaderboard kept
// for the run, and native alerts printed. A plain stand-in for the ad, game and alert services.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EasyMobile
{
    public class AdLocation
    {
    }

    public static class Advertising
    {
        public static event Action<RewardedAdNetwork, AdLocation> RewardedAdCompleted;

        public static bool IsInterstitialAdReady() => true;

        public static void ShowInterstitialAd() => Debug.Log("ad: interstitial");

        public static bool IsRewardedAdReady() => true;

        public static void ShowRewardedAd()
        {
            Debug.Log("ad: rewarded");
            RewardedAdCompleted?.Invoke(RewardedAdNetwork.None, null);
        }
    }

    public static class GameServices
    {
        static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static void ReportScore(long score, string leaderboardName, Action<bool> callback)
        {
            // The scripts report only a new best, so the last score reported is the best.
            scores[leaderboardName] = score;
            Debug.Log("leaderboard " + leaderboardName + ": " + score);
            callback?.Invoke(true);
        }

        public static void ShowLeaderboardUI(string leaderboardName) =>
            Debug.Log("leaderboard " + leaderboardName + " shows " + (scores.TryGetValue(leaderboardName, out long score) ? score.ToString() : "no score"));
    }

    public static class NativeUI
    {
        public class AlertPopup
        {
            public static AlertPopup Alert(string title, string message)
            {
                Debug.Log("alert: " + title + " " + message);
                return new AlertPopup();
            }
        }
    }

    // Only named by the plug-in's declarations.
    public class SavedGame
    {
    }

    public class AnimatedClip
    {
    }
}
