// Stand-in for the GameAnalytics Unity SDK's enums (not rebuilt): the values the game passes, taken by the
// GA_Wrapper stand-in and the game's GA_* event classes.
namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Complete }

    public enum GAResourceFlowType { Source, Sink }

    /// <summary>Passed through by the game's GA_Error; no value is named by the game's scripts.</summary>
    public enum GAErrorSeverity { }
}
