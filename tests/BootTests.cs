/*
 * Boots the game twice, with a restart between the two boots, and checks where each launch lands.
 * The first launch goes straight into play, reports the character, weapon and super design events,
 * and stores a start count of 1. The second launch lands in the menu at pre-game with a count of
 * 2. Console output from both boots is captured, and no exception may appear in it.
 */
using System;
using System.IO;
using System.Linq;
using GameAnalyticsSDK.Wrapper;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void FirstLaunchGoesStraightToPlayAndLaterLaunchesToTheMenu()
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        // Everything printed while both boots run goes into log.
        Console.SetOut(log); // the log, as the start prints it
        Scene.Boot();
        Host.RunFrames(300);

        Assert.Same(TopGameState.anyGameState, TopGameState.Instance.currentState);
        Assert.Same(GameState.playGameState, ValvorioGame.Instance.currentState);
        Assert.True(GameInitialization.isInitialized);
        Assert.Equal(1, DataContainer.create<IntContainer>("StartCount").data);
        // The round entered while the scene loaded is reported too.
        Assert.Equal(new[] { "character", "weapon", "super" }, GA_Wrapper.Events.Where(e => e.Kind == "design").Select(e => e.Name.Split(':')[0]));

        Restart();
        Scene.Boot();
        Host.RunFrames(300);
        // The console is restored before the asserts, so a failing assert does not leave it
        // redirected.
        Console.SetOut(console);

        Assert.DoesNotContain("Exception", log.ToString());
        Assert.Same(TopGameState.anyMenuState, TopGameState.Instance.currentState);
        Assert.Same(GameState.preGameState, ValvorioGame.Instance.currentState);
        Assert.Equal(2, GameInitialization.gameStartCount);
        Assert.Equal(2, DataContainer.create<IntContainer>("StartCount").data);
    }
}
