/*
 * Runs the free gift screen and sets how long the player waits between gifts. Each giveGift call
 * restarts the shared free-gift timer with an interval looked up from a table by the saved gift
 * count. It then saves the timer and increments that count. isFreeGiftAvailable reads the same
 * timer. Back returns to post-game only while the gift button reports back as available.
 */
using System;
using UnityEngine;

/// <summary>
/// One wait interval, given in hours and minutes; seconds are always zero when it becomes a
/// TimeSpan.
/// </summary>
public struct TimeSpanConfiguration
{
	public int hours, minutes;
	public TimeSpanConfiguration(int _hours, int _minutes)
	{
		hours = _hours;
		minutes = _minutes;
	}
}

public class FreeGiftState : GameState
{
	private const string FREE_GIFT_COUNT_SAVE = "giftCount";
	private IntContainer freeGiftCount;

	/// <summary>
	/// Wait after each gift, indexed by how many gifts were already given; once the count passes
	/// the end, the last entry (6 hours) is used for every later gift.
	/// </summary>
	private TimeSpanConfiguration[] timeSpans = new TimeSpanConfiguration[]
	{
		new TimeSpanConfiguration(0, 3),
		new TimeSpanConfiguration(0, 6),
		new TimeSpanConfiguration(0, 10),
		new TimeSpanConfiguration(0, 15),
		new TimeSpanConfiguration(0, 30),
		new TimeSpanConfiguration(1, 0),
		new TimeSpanConfiguration(2, 0),
		new TimeSpanConfiguration(3, 0),
		new TimeSpanConfiguration(3, 0),
		new TimeSpanConfiguration(3, 0),
		new TimeSpanConfiguration(6, 0),
	};

	public static bool isFreeGiftAvailable { get { return freeGiftTimer.isElapsed; } }

	/// <summary>
	/// Static and assigned from the active player data in the constructor, so a FreeGiftState must
	/// exist before isFreeGiftAvailable is read.
	/// </summary>
	private static DateTimer freeGiftTimer;

	public FreeGiftState(GameStateID _id) : base(_id)
	{
		freeGiftCount = DataContainer.create<IntContainer>(FREE_GIFT_COUNT_SAVE);

		freeGiftTimer = PlayerGameData.activeInstance.freeGiftTimer;
	}

	/********************
	 * DEV MENU FUNCITON
	 ********************/
	public void debugResetFreeGiftTimer()
	{
		freeGiftTimer.finish(); // This is very confusing, usually means count down, but we're doing the reverse for testing
	}

	public override void enter()
	{
		handleBackButtonAvailability(true);
		GiftButton.backButtonVisibilityChanged += handleBackButtonAvailability;

		base.enter();
	}
	
	public override void exit()
	{
		GiftButton.backButtonVisibilityChanged -= handleBackButtonAvailability;
		handleBackButtonAvailability(false);
		
		base.exit();
	}

	private void handleBackButtonAvailability(bool _isBackAvailable)
	{
		if (_isBackAvailable)
			EventManager.StartListening(ValvorioEvent.Back, backToPostGame);
		else
			EventManager.StopListening(ValvorioEvent.Back, backToPostGame);
	}

	/// <summary>
	/// The timer is set before the count is incremented, so the interval uses the count from before
	/// this gift: the first gift (count 0) sets a 3 minute wait.
	/// </summary>
	private void resetTimer()
	{
		// Advance next free gift date...
		freeGiftTimer.setTimer(getGraduallyIncreasingTimeSpan(), null); // From now...

		freeGiftTimer.save();

		freeGiftCount.data++;
		freeGiftCount.save();
	}

	private TimeSpan getGraduallyIncreasingTimeSpan() // No param needed atm
	{
		// Example: count 4 selects (0,30), a 30 minute wait; count 20 is clamped to index 10, a 6
		// hour wait.
		int countIndex = freeGiftCount.data;
		if (countIndex > timeSpans.Length - 1)
			countIndex = timeSpans.Length - 1;

		TimeSpanConfiguration config = timeSpans[countIndex];
		TimeSpan freeGiftInterval = new TimeSpan(config.hours, config.minutes, 0);
		
		return freeGiftInterval;
	}
	
	private void backToPostGame()
	{
		ValvorioGame.goToState(GameState.postGameState);
	}

	/// <summary>
	/// Gives the free gift coins and resets timer.
	/// </summary>
	/// <returns>The amount of coins given.</returns>
	public int giveGift()
	{
		// Resets the timer first, then returns the coin amount reported by the wallet.
		resetTimer();
		return CoinWallet.giveFreeGiftCoins();
	}
}
