// Stand-in for the GameAnalytics Unity SDK (not rebuilt): GameAnalyticsSDK.GameAnalytics with the event
// calls the game's ValvorioAnalytics makes, and the enums the game passes. No data leaves the process:
// every call goes on to the GA_Wrapper stand-in, which keeps the event in GA_Wrapper.Events and logs it.
// (The game's own GameAnalyticsSDK.Events.GA_* classes also call GA_Wrapper; they stay in src/.)
namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Complete }

    public enum GAResourceFlowType { Source, Sink }

    /// <summary>Passed through by the game's GA_Error; no value is named by the game's scripts.</summary>
    public enum GAErrorSeverity { }

    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName)
        {
            Wrapper.GA_Wrapper.AddDesignEvent(eventName);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Wrapper.GA_Wrapper.AddDesignEvent(eventName, eventValue);
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, int score)
        {
            Wrapper.GA_Wrapper.AddProgressionEventWithScore(progressionStatus, progression01, null, null, score);
        }

        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Wrapper.GA_Wrapper.AddResourceEvent(flowType, currency, amount, itemType, itemId);
        }
    }
}
