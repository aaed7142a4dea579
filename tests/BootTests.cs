using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void FirstLaunchGoesStraightToPlayAndLaterLaunchesToTheMenu()
    {
        Scene.Boot();
        Host.RunFrames(5);

        Assert.Same(TopGameState.anyGameState, TopGameState.Instance.currentState);
        Assert.Same(GameState.playGameState, ValvorioGame.Instance.currentState);
        Assert.True(GameInitialization.isInitialized);
        Assert.Equal(1, DataContainer.create<IntContainer>("StartCount").data);

        Restart();
        Scene.Boot();
        Host.RunFrames(5);

        Assert.Same(TopGameState.anyMenuState, TopGameState.Instance.currentState);
        Assert.Same(GameState.preGameState, ValvorioGame.Instance.currentState);
        Assert.Equal(2, GameInitialization.gameStartCount);
        Assert.Equal(2, DataContainer.create<IntContainer>("StartCount").data);
    }
}
