// Stand-in for Unity Ads (UnityEngine.Advertisements): ready once initialized; a shown ad starts and plays to its end at once.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public interface IUnityAdsListener
    {
        void OnUnityAdsReady(string placementId);
        void OnUnityAdsDidError(string message);
        void OnUnityAdsDidStart(string placementId);
        void OnUnityAdsDidFinish(string placementId, ShowResult showResult);
    }

    public static class Advertisement
    {
        // The placement of every ad shown, in order (null = the default placement).
        public static readonly List<string> StandInShown = new List<string>();

        private static readonly List<IUnityAdsListener> listeners = new List<IUnityAdsListener>();

        private static bool initialized;
        public static bool isShowing { get; private set; }

        // Forgets the listeners, the shows and the initialisation, as a new run of the player would.
        public static void StandInReset()
        {
            listeners.Clear();
            StandInShown.Clear();
            initialized = false;
            isShowing = false;
        }

        public static void Initialize(string gameId, bool testMode)
        {
            // Unity Ads initialises asynchronously; here any non-empty game id makes it ready at
            // once, testMode is ignored and OnUnityAdsReady is never called.
            initialized = !string.IsNullOrEmpty(gameId);
        }

        public static bool IsReady(string placementId = null)
        {
            // Ignores the placement id, unlike Unity Ads, which tracks readiness per placement.
            return initialized && !isShowing;
        }

        public static void AddListener(IUnityAdsListener listener)
        {
            if (!listeners.Contains(listener))
            {
                listeners.Add(listener);
            }
        }

        public static void RemoveListener(IUnityAdsListener listener)
        {
            listeners.Remove(listener);
        }

        public static void Show(string placementId = null)
        {
            Show(placementId, null);
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (!IsReady(placementId))
            {
                foreach (IUnityAdsListener listener in listeners.ToArray())
                {
                    listener.OnUnityAdsDidError("Placement " + placementId + " is not ready to be shown");
                }
                Host.Print("ads", "show " + (placementId ?? "(default placement)") + " -> " + ShowResult.Failed);
                showOptions?.resultCallback?.Invoke(ShowResult.Failed);
                return;
            }
            StandInShown.Add(placementId);
            // Plays within this call and always ends Finished; Unity Ads plays the ad over later
            // frames.
            isShowing = true;
            foreach (IUnityAdsListener listener in listeners.ToArray())
            {
                listener.OnUnityAdsDidStart(placementId);
            }
            isShowing = false;
            foreach (IUnityAdsListener listener in listeners.ToArray())
            {
                listener.OnUnityAdsDidFinish(placementId, ShowResult.Finished);
            }
            Host.Print("ads", "show " + (placementId ?? "(default placement)") + " -> " + ShowResult.Finished);
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
