// Stand-in for UniRate (the rating prompt plugin, not rebuilt): the singleton component and the members
// the game's ValvorioUniRate uses. No network or store page is reached:
// - RateIfNetworkAvailable() records the request (RateRequestCount) and logs it.
// - UniRateUserWantRemind / UniRateUserDeclinedPrompt (which the game reaches by SendMessage) log the
//   answer.
// - OnPromptedForRating is raised only when the host calls HostPromptForRating() (in UniRate it is
//   raised when the play counts say the player may be asked); OnUniRateFaild is never raised.
// Instance makes a "UniRate" GameObject with the component when none is alive, so a reset world
// (the engine stand-in's Host.Reset) gets a fresh one with a zero count and no subscribers.
// RateRequestCount and HostPromptForRating are host-only.
using System;
using UnityEngine;

public class UniRate : MonoBehaviour
{
    /// <summary>Why UniRate could not rate (never raised by the stand-in, which reaches no network).</summary>
    public enum Error { }

    static UniRate instance;

    public static UniRate Instance
    {
        get
        {
            if (instance == null)
            {
                var holder = new GameObject("UniRate");
                DontDestroyOnLoad(holder);
                instance = holder.AddComponent<UniRate>();
            }
            return instance;
        }
    }

    /// <summary>True when the game shows its own prompt instead of UniRate's.</summary>
    public bool useCustomizedPromptView;

    public event Action<Error> OnUniRateFaild;

    public event Action OnPromptedForRating;

    /// <summary>Host-only: how many times the game asked to rate.</summary>
    public int RateRequestCount { get; private set; }

    public void RateIfNetworkAvailable()
    {
        RateRequestCount++;
        Debug.Log("UniRate: rate requested (the stand-in opens no store page)");
    }

    public void UniRateUserWantRemind()
    {
        Debug.Log("UniRate: the player asked to be reminded later");
    }

    public void UniRateUserDeclinedPrompt()
    {
        Debug.Log("UniRate: the player declined to rate");
    }

    /// <summary>Host-only: UniRate decides the player may be asked now and raises OnPromptedForRating.</summary>
    public void HostPromptForRating()
    {
        Debug.Log("UniRate: the player may be asked for a rating");
        if (OnPromptedForRating != null) OnPromptedForRating();
    }
}
