// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements), as unity_ads calls it.
// No ad service is reached: it is ready a frame after Initialize and a shown ad ends a few frames
// later, printing what it does. Only the members that the game calls are here.
using System;
using UnityHost;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>Tests only: the result that the next shows end with.</summary>
        public static ShowResult TestShowResult = ShowResult.Finished;
        /// <summary>Tests only: no ad is ever ready.</summary>
        public static bool TestNeverReady;

        static bool initialized;

        public static bool isShowing { get; private set; }

        public static void Initialize(string gameId)
        {
            Debug.Log("UNITY ADS: initialize " + gameId);
            initialized = false;
            Host.Post(() => initialized = true);
        }

        public static bool IsReady() { return IsReady(null); }

        /// <summary>A null placement is the default one.</summary>
        public static bool IsReady(string placementId) { return initialized && !TestNeverReady; }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("UNITY ADS: show " + (placementId ?? "default placement"));
            isShowing = true;
            ShowResult result = TestShowResult;
            Host.Post(() => Host.Post(() => {
                isShowing = false;
                Debug.Log("UNITY ADS: ad " + result);
                options.resultCallback?.Invoke(result);
            }));
        }
    }
}
