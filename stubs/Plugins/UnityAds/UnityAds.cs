// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements and UnityEngine.Monetization): no ad network.
// No placement is ready unless a test calls StandInReadyAd; showing a readied ad runs its callbacks
// at once as a finished view, and a banner shown is kept in Banner.StandInShown until hidden.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static readonly HashSet<string> _ready = new HashSet<string>();

        public static void Initialize(string gameId, bool testMode) { }

        public static bool IsReady(string placementId) { return _ready.Contains(placementId); }

        // Test hook: makes the placement ready.
        public static void StandInReadyAd(string placementId) { _ready.Add(placementId); }

        // Engine.Reset: no placement ready, no banner shown.
        internal static void StandInClear() { _ready.Clear(); Banner.StandInShown = null; }

        public static class Banner
        {
            // Test hook: the placement of the banner on screen, or null.
            public static string StandInShown;

            public static void Show(string placementId) { StandInShown = placementId; }

            public static void Hide() { StandInShown = null; }
        }
    }
}

namespace UnityEngine.Monetization
{
    public enum ShowResult
    {
        Finished,
        Skipped,
        Failed
    }

    public delegate void ShowAdStartCallback();

    public delegate void ShowAdFinishCallback(ShowResult finishState);

    public class ShowAdCallbacks
    {
        public ShowAdStartCallback startCallback;
        public ShowAdFinishCallback finishCallback;
    }

    public class PlacementContent
    {
        public string placementId { get; }

        internal PlacementContent(string placementId) { this.placementId = placementId; }
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        internal ShowAdPlacementContent(string placementId) : base(placementId) { }

        public void Show() { Show(null); }

        // Only a readied ad plays; it is used up, and the callbacks run at once.
        public void Show(ShowAdCallbacks callbacks)
        {
            if (!Monetization.Consume(placementId)) return;
            if (callbacks == null) return;
            callbacks.startCallback?.Invoke();
            callbacks.finishCallback?.Invoke(ShowResult.Finished);
        }
    }

    public static class Monetization
    {
        static readonly HashSet<string> _ready = new HashSet<string>();

        public static void Initialize(string gameId, bool testMode) { }

        public static bool IsReady(string placementId) { return _ready.Contains(placementId); }

        public static PlacementContent GetPlacementContent(string placementId) { return new ShowAdPlacementContent(placementId); }

        // Test hook: makes one ad of the placement ready.
        public static void StandInReadyAd(string placementId) { _ready.Add(placementId); }

        internal static bool Consume(string placementId) { return _ready.Remove(placementId); }
    }
}
