/*
 * Checks the rate state. Once UniRate has been told to prompt, entering the state from the
 * post-game menu sends one rating request and clears the ready flag. Within 2 s the game is back
 * in the post-game menu.
 */
using UnityEngine;
using Xunit;

public class RateTests : GameTest
{
    [Fact]
    public void RateStateAsksUniRateAndGoesBackToPostGame()
    {
        Scene.Menu(GameState.postGameState);
        ValvorioUniRate.initialize();
        UniRate.Instance.HostPromptForRating();
        Assert.True(ValvorioUniRate.isReadyToAskForRating);

        // The post-game stripe's rate button.
        ValvorioGame.goToState(GameState.rateGameState, false, true);
        Assert.Same(GameState.rateGameState, ValvorioGame.Instance.currentState);
        Host.RunSeconds(2);

        Assert.Equal(1, UniRate.Instance.RateRequestCount);
        Assert.False(ValvorioUniRate.isReadyToAskForRating);
        Assert.Same(GameState.postGameState, ValvorioGame.Instance.currentState);
    }
}
