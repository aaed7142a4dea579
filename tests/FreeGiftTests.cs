/*
 * Covers the free gift: opening the gift box by tapping, the growing wait between gifts, and the
 * DateTimer that stores a wait and fires when it passes. Timer reads the active player's
 * freeGiftTimer. MinutesToWait measures the minutes from now until that timer triggers, so each
 * wait check runs right after giveGift sets it. Restart keeps the test's data folder, which lets
 * saved counts and trigger times be checked across a reload.
 */
using System;
using UnityEngine;
using Xunit;

public class FreeGiftTests : GameTest
{
    static DateTimer Timer { get { return PlayerGameData.activeInstance.freeGiftTimer; } }

    /// <summary>
    /// Because UtcNow moves on, a fresh 3-minute wait reads a little under 3. That is why the
    /// checks use ranges such as minutes - 0.1 to minutes.
    /// </summary>
    static double MinutesToWait() { return (Timer.triggerDateTime - DateTime.UtcNow).TotalMinutes; }

    [Fact]
    public void TheBoxOpensOnTheFifthTapPaysItsCoinsAndStartsTheWait()
    {
        Scene.BootToMenu();
        GiftButton box = EconomyContent.GiftBox(CoinViewType.FreeGift);
        Assert.True(FreeGiftState.isFreeGiftAvailable);
        EconomyContent.EnterFromPostGame(ValvorioEvent.FreeGift, GameState.freeGiftState);

        // Four taps followed by Back change neither the state nor the wallet. The fifth tap opens
        // the box, pays within the free gift range and shows the first 3-minute wait.
        for (int tap = 0; tap < 4; tap++) box.UI_onTap();
        EventManager.TriggerEvent(ValvorioEvent.Back);
        Host.RunSeconds(1.5f);
        Assert.Same(GameState.freeGiftState, ValvorioGame.Instance.currentState);
        Assert.Equal(0, PlayerGameData.activeInstance.coinWallet.coins);

        box.UI_onTap();
        Host.RunSeconds(1.5f);
        int coins = PlayerGameData.activeInstance.coinWallet.coins;
        Assert.InRange(coins, CoinWallet.COINS_FREE_GIFT_MIN, CoinWallet.COINS_FREE_GIFT_MAX);
        Assert.Equal(coins.ToString(), ((ValvorioLabel)box.Get("coinAmountLabel")).label.text);
        Assert.Equal("FREE GIFT IN 3M", ((ValvorioLabel)box.Get("nextGiftTimeLabel")).label.text);
        Assert.False(FreeGiftState.isFreeGiftAvailable);
        EventManager.TriggerEvent(ValvorioEvent.Back);
        Host.RunSeconds(1f);
        Assert.Same(GameState.postGameState, ValvorioGame.Instance.currentState);
    }

    [Fact]
    public void EachGiftWaitsLongerAndTheWaitAndCountSurviveAReload()
    {
        Scene.BootToMenu();
        // The first three gifts wait 3, 6 and 10 minutes. After the reload the fourth waits 15,
        // which shows that the gift count was saved.
        foreach (int minutes in new[] { 3, 6, 10 })
        {
            GameState.freeGiftState.giveGift();
            Assert.InRange(MinutesToWait(), minutes - 0.1, minutes);
        }

        Restart();
        Scene.BootToMenu();
        Assert.False(FreeGiftState.isFreeGiftAvailable);
        Assert.Equal("10 MINUTES UNTIL FREE GIFT", EconomyContent.Counter<FreeGiftTimerWaitLabel>().text);
        GameState.freeGiftState.giveGift();
        Assert.InRange(MinutesToWait(), 14.9, 15);
    }

    [Fact]
    public void PastTheTableEveryWaitIsSixHoursShownInHours()
    {
        // The saved gift count is set to 20 before boot. Past the wait table, the next gift waits
        // 360 minutes, and the label shows 6 hours once 5.5 s have passed.
        var count = DataContainer.create<IntContainer>("giftCount");
        count.data = 20;
        count.save();
        Scene.BootToMenu();
        UILabel wait = EconomyContent.Counter<FreeGiftTimerWaitLabel>();
        GameState.freeGiftState.giveGift();
        Assert.InRange(MinutesToWait(), 359.9, 360);
        Host.RunSeconds(5.5f);
        Assert.Equal("6 HOURS UNTIL FREE GIFT", wait.text);
    }

    [Fact]
    public void TheGiftIsBackWhenTheWaitHasPassedWhetherRunningOrClosed()
    {
        Scene.BootToMenu();
        GameState.freeGiftState.giveGift();
        int elapsed = 0;
        Timer.elapsedEvent += () => elapsed++;
        // Moving the trigger into the past makes the timer due. Within 5.5 s elapsedEvent fires
        // exactly once and the gift becomes available.
        Timer.triggerDateTime = DateTime.UtcNow.AddSeconds(-1);
        Host.RunSeconds(5.5f);
        Assert.Equal(1, elapsed);
        Assert.True(FreeGiftState.isFreeGiftAvailable);

        GameState.freeGiftState.giveGift();
        var saved = DataContainer.create<DateTimerContainer>("giftTimer");
        // The saved trigger time is moved into the past before the reload, so availability on boot
        // comes from the stored time alone.
        saved.triggerTime = DateTime.UtcNow.AddSeconds(-1);
        saved.save();
        Restart();
        Scene.BootToMenu();
        Assert.True(FreeGiftState.isFreeGiftAvailable);
    }

    [Fact]
    public void WaitLabelCountsWholeHoursLeft()
    {
        // A wait of 3 h 10 min is shown as 4 hours, so part of an hour rounds up to a whole one.
        PlayerGameData.activeInstance.freeGiftTimer.setTimer(new TimeSpan(3, 10, 0));
        UILabel label = EconomyContent.Counter<FreeGiftTimerWaitLabel>();

        Assert.Equal("4 HOURS UNTIL FREE GIFT", label.text);
    }

    [Fact]
    public void ALoopingTimerStartsItsNextWaitWhenItElapses()
    {
        Scene.BootToMenu();
        DateTimer timer = DateTimer.create();
        timer.load("loopTimer");
        int elapsed = 0;
        timer.elapsedEvent += () => elapsed++;
        timer.isLooping = true;
        // A 3-minute looping timer that is forced due fires once and keeps running, with its next
        // trigger again about 3 minutes away.
        timer.setTimer(TimeSpan.FromMinutes(3));
        timer.triggerDateTime = DateTime.UtcNow.AddSeconds(-1);
        Host.RunSeconds(5.5f);
        Assert.Equal(1, elapsed);
        Assert.True(timer.isRunning);
        Assert.InRange((timer.triggerDateTime - DateTime.UtcNow).TotalMinutes, 2.9, 3);
    }
}
