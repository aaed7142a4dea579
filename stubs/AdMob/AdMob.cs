// Stand-in for Prime31's AdMob plugin (not rebuilt): the interstitial calls the game's ValvorioAdMob
// makes (the game spells them requestInterstital / isInterstitalReady / displayInterstital). No ad
// network is reached: requestInterstital does nothing, no interstitial is ever ready, and
// displayInterstital() does nothing but log. As on a device, the game learns that an ad closed when the
// app comes back: the host sends that with the engine stand-in's Host.Pause(false) / Host.Focus(true).
using UnityEngine;

namespace Prime31
{
    public static class AdMob
    {
        public static void requestInterstital(string androidAdUnitId, string iosAdUnitId) { }

        public static bool isInterstitalReady() { return false; }

        public static void displayInterstital()
        {
            Debug.Log("AdMob: displayInterstital with none ready; nothing shown");
        }
    }
}
