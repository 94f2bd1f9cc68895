// Stand-in for the Vungle SDK: no ad network. No ad is ready and init reports nothing, unless a test
// calls the StandIn* methods below; playing a readied ad then raises the started and finished events.
using System;
using System.Collections.Generic;

public class AdFinishedEventArgs : EventArgs
{
    public bool IsCompletedView { get; set; }
}

public static class Vungle
{
    static readonly Dictionary<string, bool> _ready = new Dictionary<string, bool>();

    public static event Action onInitializeEvent;
    public static event Action<string> onAdStartedEvent;
    public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent;

    public static void init(string appId) { }

    public static void loadAd(string placementID) { }

    public static bool isAdvertAvailable(string placementID) { return _ready.ContainsKey(placementID); }

    public static void playAd(string placementID)
    {
        if (!_ready.TryGetValue(placementID, out bool completed)) return;
        _ready.Remove(placementID);
        onAdStartedEvent?.Invoke(placementID);
        onAdFinishedEvent?.Invoke(placementID, new AdFinishedEventArgs { IsCompletedView = completed });
    }

    public static void closeAd(string placementID) { }

    // Test hook: raises the SDK's "initialized" event.
    public static void StandInReportInit() { onInitializeEvent?.Invoke(); }

    // Test hook: readies one ad for the placement; playing it ends as a full view or a skip.
    public static void StandInReadyAd(string placementID, bool completedView = true) { _ready[placementID] = completedView; }
}
