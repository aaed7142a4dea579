// Stand-in for the AppLovin SDK's Unity plugin (not rebuilt): the static calls the game's
// ValvorioAppLovin makes. No ad network is reached. Events go, as the SDK sends them, as the message
// "onAppLovinEventReceived" with a string to the GameObject named by SetUnityAdListener:
// - No interstitial is preloaded (HasPreloadedInterstitial() false; PreloadInterstitial does nothing)
//   until the host calls HostLoadInterstitial(): then one is, and "LOADEDINTER" is sent.
// - ShowInterstitial() with one preloaded uses it up and sends "DISPLAYEDINTER"; the ad stays open
//   until the host calls HostCloseInterstitial(), which sends "HIDDENINTER".
// - ShowInterstitial() with none preloaded does nothing but log.
// HostLoadInterstitial, HostCloseInterstitial, ShowCount and Reset are host-only (not the SDK's own surface).
using UnityEngine;

public static class AppLovin
{
    /// <summary>The listener method the SDK calls on the listener GameObject.</summary>
    public const string ListenerMethod = "onAppLovinEventReceived";

    static string listenerName;
    static bool preloaded, showing;

    public static void InitializeSdk()
    {
        Debug.Log("AppLovin: SDK initialised (stand-in, no network)");
    }

    public static void SetUnityAdListener(string gameObjectName)
    {
        listenerName = gameObjectName;
    }

    public static void PreloadInterstitial() { }

    public static bool HasPreloadedInterstitial() { return preloaded; }

    public static void ShowInterstitial()
    {
        if (!preloaded)
        {
            Debug.Log("AppLovin: ShowInterstitial with none preloaded; nothing shown");
            return;
        }
        preloaded = false;
        showing = true;
        ShowCount++;
        Debug.Log("AppLovin: showing an interstitial");
        Send("DISPLAYEDINTER");
    }

    /// <summary>Host-only: how many interstitials were shown since the last Reset.</summary>
    public static int ShowCount { get; private set; }

    /// <summary>Host-only: an interstitial arrives from the network; the listener gets "LOADEDINTER".</summary>
    public static void HostLoadInterstitial()
    {
        preloaded = true;
        Debug.Log("AppLovin: an interstitial is preloaded");
        Send("LOADEDINTER");
    }

    /// <summary>Host-only: the open interstitial closes; the listener gets "HIDDENINTER". Does nothing when none is open.</summary>
    public static void HostCloseInterstitial()
    {
        if (!showing) return;
        showing = false;
        Debug.Log("AppLovin: interstitial closed");
        Send("HIDDENINTER");
    }

    /// <summary>Host-only: no listener, nothing preloaded or open, the count back to zero.</summary>
    public static void Reset()
    {
        listenerName = null;
        preloaded = showing = false;
        ShowCount = 0;
    }

    static void Send(string appLovinEvent)
    {
        GameObject listener = string.IsNullOrEmpty(listenerName) ? null : GameObject.Find(listenerName);
        if (listener == null)
        {
            Debug.Log("AppLovin: no listener object '" + listenerName + "' for " + appLovinEvent);
            return;
        }
        listener.SendMessage(ListenerMethod, appLovinEvent);
    }
}
