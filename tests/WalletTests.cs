/*
 * Tests that coin and token balances reach their on-screen counters and survive a Restart followed
 * by a fresh boot to the menu. Each test boots to the menu and changes balances through game
 * calls. It then either reads the counter labels or restarts and reads the reloaded wallet through
 * Coins. The save triggers covered are the round ending after a player death, rewards saved at
 * once, and the app losing focus.
 */
using UnityEngine;
using Xunit;

public class WalletTests : GameTest
{
    /// <summary>
    /// Reads whichever PlayerGameData is active at the moment of the call, so after Restart and
    /// BootToMenu it shows the reloaded balance.
    /// </summary>
    static int Coins { get { return PlayerGameData.activeInstance.coinWallet.coins; } }

    [Fact]
    public void PickedUpCoinsShowOnTheCounterAndAreSavedWhenTheRoundEnds()
    {
        Scene.BootToMenu();
        UILabel counter = EconomyContent.Counter<CoinDisplayLabel>();
        ValvorioGame.goToState(GameState.playGameState);
        Host.RunFrames(3);
        var coin = new GameObject("Coin").AddComponent<CollectableBouncyCoin>().Set("coinValue", 3);
        // The collector is sent OnTriggerEnter with a collider on the coin, as a physics overlap
        // would do. Because coinValue is 3, the counter must read "3".
        new GameObject("Collector").AddComponent<CoinCollector>().SendMessage("OnTriggerEnter", coin.gameObject.AddComponent<BoxCollider>());
        Assert.Equal("3", counter.text);

        EventManager.TriggerEvent(ValvorioEvent.PlayerDeath);
        // Waiting lets the death sequence end the round before Restart, since that round end is
        // the only save trigger in this test.
        Host.RunSeconds(2f);
        Restart();
        Scene.BootToMenu();
        Assert.Equal(3, Coins);
    }

    [Fact]
    public void RewardsAreSavedAtOnceAndTheDoublerDoublesEveryEarningAcrossAReload()
    {
        Scene.BootToMenu();
        // A fixed seed makes the reward rolls repeatable. Reseeding to 7 later repeats the same
        // rolls, so the doubled amounts can be compared exactly.
        Random.seed = 7;
        int gift = CoinWallet.giveFreeGiftCoins();
        int earned = CoinWallet.giveEarnFromAdCoins();
        Assert.InRange(gift, CoinWallet.COINS_FREE_GIFT_MIN, CoinWallet.COINS_FREE_GIFT_MAX);
        Assert.InRange(earned, CoinWallet.COINS_EARN_MIN, CoinWallet.COINS_EARN_MAX);
        int changes = 0;
        CoinDoubler.doublerStateChangedEvent += () => changes++;
        CoinDoubler.isEnabled = true;
        // The second assignment of the same value must not raise the change event again.
        CoinDoubler.isEnabled = true;
        Assert.Equal(1, changes);

        Restart();
        Scene.BootToMenu();
        Assert.Equal(gift + earned, Coins);
        Assert.True(CoinDoubler.isEnabled);
        Random.seed = 7;
        Assert.Equal(2 * gift, CoinWallet.giveFreeGiftCoins());
        Assert.Equal(2 * earned, CoinWallet.giveEarnFromAdCoins());
        CoinWallet.addCoins(3);
        // After the reload, Coins is gift+earned. With the doubler on, the calls add 2·gift,
        // 2·earned and 2·3, giving 3·(gift+earned)+6.
        Assert.Equal(3 * (gift + earned) + 6, Coins);
    }

    [Fact]
    public void TokensShowOnTheirCounterAndPickupsAreSavedWhenTheAppLosesFocus()
    {
        Scene.BootToMenu();
        UILabel counter = EconomyContent.Counter<TokenDisplayLabel>();
        int tokens = TokenWallet.giveRandomTokenAmount();
        Assert.InRange(tokens, TokenWallet.EARN_MIN, TokenWallet.EARN_MAX);
        Assert.Equal(tokens.ToString(), counter.text);
        CoinWallet.addCoins(5);

        // Losing focus is the only thing that can save these balances before Restart.
        Host.Focus(false);
        Restart();
        Scene.BootToMenu();
        Assert.Equal(5, Coins);
        Assert.Equal(tokens, PlayerGameData.activeInstance.tokenWallet.tokens);
    }

    [Fact]
    public void CountersHiddenWhileTheBalanceChangesShowTheNewBalanceWhenShownAgain()
    {
        Scene.BootToMenu();
        UILabel coins = EconomyContent.Counter<CoinDisplayLabel>(), tokens = EconomyContent.Counter<TokenDisplayLabel>();
        // The counters are hidden while the balances change, so the checks pass only if each label
        // refreshes when it is shown again.
        coins.transform.parent.gameObject.SetActive(false);
        tokens.transform.parent.gameObject.SetActive(false);
        CoinWallet.addCoins(5);
        int won = TokenWallet.giveRandomTokenAmount();
        coins.transform.parent.gameObject.SetActive(true);
        tokens.transform.parent.gameObject.SetActive(true);
        Assert.Equal("5", coins.text);
        Assert.Equal(won.ToString(), tokens.text);
    }
}
