using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests : GameTest
{
    /// <summary>
    /// Counts loadTransitionEvent calls. It starts at 0 for each test, since xUnit builds a new
    /// instance per test.
    /// </summary>
    int reloads;

    public AdsTests()
    {
        // The tests start in the menu at post-game, the state whose Back leads to the interstitial
        // once an ad is due.
        Scene.Menu(GameState.postGameState);
        ValvorioAdSystem.initialize();
        // The round's reload (GameModule's, on room content) is only counted here.
        ValvorioGame.loadTransitionEvent += () => reloads++;
    }

    /// <summary>Rounds are played (each enters and leaves the game states) until an ad is due; Back then leaves post-game.</summary>
    static void LeavePostGameWhenAnAdIsDue()
    {
        // Each enter/exit pair of anyGameState plays one round. The loop stops only when the
        // countdown has reached 0.
        while (InterstitialAdState.roundsUntilAd > 0)
        {
            TopGameState.anyGameState.enter();
            TopGameState.anyGameState.exit();
        }
        // Post-game is entered again so that the Back event is handled from there; the first test
        // asserts it lands on the interstitial state.
        GameState.postGameState.enter();
        EventManager.TriggerEvent(ValvorioEvent.Back);
    }

    [Fact]
    public void WithNoAdTheInterstitialMovesOnToTheMenu()
    {
        LeavePostGameWhenAnAdIsDue();
        Assert.Same(GameState.interstitialAdState, ValvorioGame.Instance.currentState);

        // Two seconds let the interstitial find no ad and go on.
        Host.RunSeconds(2);

        Assert.Same(GameState.preGameState, ValvorioGame.Instance.currentState);
        // Exactly one round reload happens on the way to pre-game.
        Assert.Equal(1, reloads);
        Assert.False(ValvorioAdSystem.isAdCurrentlyShown);
    }

    [Fact]
    public void LoadedAdMutesAudioWhileItShowsAndTheStateWaitsForItToClose()
    {
        // The ad is loaded before the rounds, so it is ready when the interstitial starts.
        Advertisement.HostLoadAd();
        LeavePostGameWhenAnAdIsDue();

        Host.RunSeconds(2);
        Assert.True(Advertisement.IsShowing);
        Assert.Same(GameState.interstitialAdState, ValvorioGame.Instance.currentState);
        Assert.True(AudioManager.instance.isAllAudioMuted);

        Advertisement.HostCloseAd();
        // Neither mute is left on, since the player had set neither.
        Assert.False(AudioManager.instance.isSoundMuted || AudioManager.instance.isMusicMuted);
        Host.RunSeconds(2);
        Assert.Same(GameState.preGameState, ValvorioGame.Instance.currentState);
    }

    [Fact]
    public void AnAppLovinAdKeepsTheStateWaitingUntilItClosesThenThePlayersAudioComesBack()
    {
        AppLovin.HostLoadInterstitial(); // Unity Ads has none: the turn falls on AppLovin
        AudioManager.instance.isMusicMuted = true; // the player's own setting
        LeavePostGameWhenAnAdIsDue();

        Host.RunSeconds(2);
        Assert.Equal(1, AppLovin.ShowCount);
        Assert.Same(GameState.interstitialAdState, ValvorioGame.Instance.currentState);
        Assert.True(AudioManager.instance.isAllAudioMuted);

        AppLovin.HostCloseInterstitial();
        Assert.False(AudioManager.instance.isSoundMuted);
        // Only the ad's all-audio mute is lifted. The music mute the player set stays.
        Assert.True(AudioManager.instance.isMusicMuted);
        Host.RunSeconds(2);
        Assert.Same(GameState.preGameState, ValvorioGame.Instance.currentState);
    }
}
