// Stand-in for Unity Ads (UnityEngine.Advertisements, not rebuilt): Advertisement, ShowOptions and
// ShowResult as the game's ValvorioUnityAds uses them. No ad network is reached:
// - IsReady() is false until the host calls HostLoadAd().
// - Show(placementId, options) with an ad ready starts showing it (the ad is used up: IsReady() turns
//   false) and keeps options.resultCallback; the ad stays open until the host calls HostCloseAd(result),
//   which calls that callback with the result (ShowResult.Finished unless told otherwise).
// - Show with no ad ready does nothing but log.
// HostLoadAd, HostCloseAd, IsShowing, ShowCount and Reset are host-only (not Unity Ads' own surface).
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        /// <summary>Called once the shown ad closes, with how it ended.</summary>
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool loaded;
        static ShowOptions showing;

        public static bool IsReady() { return loaded; }

        public static void Show(string placementId, ShowOptions options)
        {
            if (!loaded)
            {
                Debug.Log("UnityAds: Show called with no ad ready; nothing shown");
                return;
            }
            loaded = false;
            IsShowing = true;
            ShowCount++;
            showing = options ?? new ShowOptions();
            Debug.Log("UnityAds: showing an ad" + (placementId != null ? " for placement " + placementId : ""));
        }

        /// <summary>Host-only: whether an ad is open (shown and not yet closed by HostCloseAd).</summary>
        public static bool IsShowing { get; private set; }

        /// <summary>Host-only: how many ads Show has opened since the last Reset.</summary>
        public static int ShowCount { get; private set; }

        /// <summary>Host-only: an ad arrives from the network, so IsReady() turns true.</summary>
        public static void HostLoadAd()
        {
            loaded = true;
            Debug.Log("UnityAds: an ad is ready");
        }

        /// <summary>Host-only: the open ad closes; its ShowOptions.resultCallback gets the result. Does nothing when no ad is open.</summary>
        public static void HostCloseAd(ShowResult result = ShowResult.Finished)
        {
            if (!IsShowing) return;
            ShowOptions options = showing;
            showing = null;
            IsShowing = false;
            Debug.Log("UnityAds: ad closed: " + result);
            if (options.resultCallback != null) options.resultCallback(result);
        }

        /// <summary>Host-only: no ad loaded or open, counts back to zero.</summary>
        public static void Reset()
        {
            loaded = false;
            showing = null;
            IsShowing = false;
            ShowCount = 0;
        }
    }
}
