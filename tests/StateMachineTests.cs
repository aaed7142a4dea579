/*
 * Checks when ValvorioGame.goToState commits a change. Normally it commits only after a transition
 * shorter than a second, raising exit, enter and StateChange in that order. It commits within the
 * call when the transition is skipped, or when going from pre-game to play.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StateMachineTests : GameTest
{
    [Fact]
    public void GoToStateCommitsWhenTheFillTransitionHasHiddenTheScreen()
    {
        Scene.BootToMenu();
        var steps = new List<string>();
        GameState.preGameState.exitStateEvent += () => steps.Add("exit PreGame");
        GameState.optionsState.enterStateEvent += () => steps.Add("enter Options");
        EventManager.StartListening(ValvorioEvent.StateChange, () => steps.Add("StateChange"));

        ValvorioGame.goToState(GameState.optionsState);

        // The change is deferred: the state and the step list stay untouched until game time
        // passes.
        Assert.Same(GameState.preGameState, ValvorioGame.Instance.currentState);
        Assert.Empty(steps);
        Host.RunSeconds(1f);
        Assert.Same(GameState.optionsState, ValvorioGame.Instance.currentState);
        Assert.Equal(new[] { "exit PreGame", "enter Options", "StateChange" }, steps);
    }

    [Fact]
    public void PreGameToPlayAndSkippedTransitionsCommitAtOnce()
    {
        Scene.BootToMenu();

        // With true as its third argument the call commits without any frames being run.
        ValvorioGame.goToState(GameState.optionsState, false, true);
        Assert.Same(GameState.optionsState, ValvorioGame.Instance.currentState);

        ValvorioGame.goToState(GameState.preGameState, false, true);
        ValvorioGame.goToState(GameState.playGameState);
        Assert.Same(GameState.playGameState, ValvorioGame.Instance.currentState);
    }
}
