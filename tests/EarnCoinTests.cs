/*
 * Walks the earn coins screen entered from the post-game menu, with the ad networks' host stubs
 * counting shows. With no ad loaded, the gift box still pays within the earn limits, and Back is
 * held until the box opens. An ad loaded by either network is shown on entry.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class EarnCoinTests : GameTest
{
    /// <summary>From the post-game menu's earn coins button.</summary>
    static void EnterEarnCoins() { EconomyContent.EnterFromPostGame(ValvorioEvent.EarnCoin, GameState.earnCoinState); }

    [Fact]
    public void WithNoAdLoadedTheBoxStillPaysAndBackWaitsForItToOpen()
    {
        Scene.BootToMenu();
        GiftButton box = EconomyContent.GiftBox(CoinViewType.EarnCoins);
        EnterEarnCoins();
        Assert.Equal(0, Advertisement.ShowCount + AppLovin.ShowCount);

        // Back before the box is opened keeps the earn coins state.
        EventManager.TriggerEvent(ValvorioEvent.Back);
        Host.RunSeconds(1f);
        Assert.Same(GameState.earnCoinState, ValvorioGame.Instance.currentState);
        EconomyContent.Open(box);
        int coins = PlayerGameData.activeInstance.coinWallet.coins;
        Assert.InRange(coins, CoinWallet.COINS_EARN_MIN, CoinWallet.COINS_EARN_MAX);
        Assert.Equal(coins.ToString(), ((ValvorioLabel)box.Get("coinAmountLabel")).label.text);
        // The amount is also stored in the "coins" data container.
        Assert.Equal(coins, DataContainer.create<IntContainer>("coins").data);

        EventManager.TriggerEvent(ValvorioEvent.Back);
        Host.RunSeconds(1f);
        Assert.Same(GameState.postGameState, ValvorioGame.Instance.currentState);
    }

    [Fact]
    public void AnAdLoadedByEitherNetworkIsShownOnEntering()
    {
        Scene.BootToMenu();
        Advertisement.HostLoadAd();
        EnterEarnCoins();
        Assert.Equal(1, Advertisement.ShowCount);

        AppLovin.HostLoadInterstitial();
        // Re-entering with an AppLovin interstitial loaded shows it, and the Unity Ads count stays
        // at 1.
        EnterEarnCoins();
        Assert.Equal(1, AppLovin.ShowCount);
        Assert.Equal(1, Advertisement.ShowCount);
    }
}
