using UnityEngine;
using Xunit;

public class PrizeMachineTests : GameTest
{
    [Fact]
    public void RollCostsAFlat100WithTheDoublerOn()
    {
        new GameObject("EventManager").AddComponent<EventManager>();
        PlayerGameData.activeInstance.coinWallet.coins = 300;
        CoinDoubler.isEnabled = true;
        try
        {
            GameState.winPrizeState.enter();
            EventManager.TriggerEvent(ValvorioEvent.WinPrize);
            GameState.winPrizeState.exit();
        }
        finally { CoinDoubler.isEnabled = false; }

        Assert.Equal(200, PlayerGameData.activeInstance.coinWallet.coins);
        Assert.Equal(200, DataContainer.create<IntContainer>("coins").data);
    }
}
