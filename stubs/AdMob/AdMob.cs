// Stand-in for Prime31's AdMob plugin (not rebuilt): the interstitial calls the game's ValvorioAdMob
// makes (the game spells them requestInterstital / isInterstitalReady / displayInterstital). No ad
// network is reached: requestInterstital only records the request, and no interstitial is ready until
// the host calls HostLoadInterstitial(). displayInterstital() with one ready uses it up and logs; with
// none it does nothing but log. As on a device, the game learns that the ad closed when the app comes
// back: the host sends that with the engine stand-in's Host.Pause(false) / Host.Focus(true).
// HostLoadInterstitial, DisplayCount, RequestCount and Reset are host-only (not Prime31's own surface).
using UnityEngine;

namespace Prime31
{
    public static class AdMob
    {
        static bool ready;

        public static void requestInterstital(string androidAdUnitId, string iosAdUnitId)
        {
            RequestCount++;
        }

        public static bool isInterstitalReady() { return ready; }

        public static void displayInterstital()
        {
            if (!ready)
            {
                Debug.Log("AdMob: displayInterstital with none ready; nothing shown");
                return;
            }
            ready = false;
            DisplayCount++;
            Debug.Log("AdMob: showing an interstitial");
        }

        /// <summary>Host-only: how many interstitials were shown since the last Reset.</summary>
        public static int DisplayCount { get; private set; }

        /// <summary>Host-only: how many interstitials the game requested since the last Reset.</summary>
        public static int RequestCount { get; private set; }

        /// <summary>Host-only: an interstitial arrives from the network, so isInterstitalReady() turns true.</summary>
        public static void HostLoadInterstitial()
        {
            ready = true;
            Debug.Log("AdMob: an interstitial is ready");
        }

        /// <summary>Host-only: nothing ready, counts back to zero.</summary>
        public static void Reset()
        {
            ready = false;
            DisplayCount = 0;
            RequestCount = 0;
        }
    }
}
