// Stand-in for the GameAnalytics Unity SDK's facade (not rebuilt): GameAnalyticsSDK.GameAnalytics with the
// event calls the game's ValvorioAnalytics makes. No data leaves the process: as the SDK's facade does,
// each call hands the event to the game's own event class (GameAnalyticsSDK.Events.GA_Design,
// GA_Progression, GA_Resource in src/), which passes it to the GA_Wrapper stand-in; that keeps the event
// in GA_Wrapper.Events and logs it. Because it calls the game's classes, this file is compiled into
// src/Game.csproj (as Unity compiles a plug-in's scripts with the game's), not into stubs/Stubs.csproj;
// the enums the wrapper takes stay in the stand-ins' build (GAEnums.cs).
namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName)
        {
            Events.GA_Design.NewEvent(eventName);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Events.GA_Design.NewEvent(eventName, eventValue);
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, int score)
        {
            Events.GA_Progression.NewEvent(progressionStatus, progression01, score);
        }

        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Events.GA_Resource.NewEvent(flowType, currency, amount, itemType, itemId);
        }
    }
}
