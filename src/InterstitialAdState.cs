using System;

public class InterstitialAdState : GameState
{
	public const int ROUNDS_UNTIL_AD_DEFAULT = 6;
	public static int roundsUntilAd { get; private set; }
	public static event Action roundUntilAdUpdatedEvent;

	public InterstitialAdState(GameStateID _id) : base(_id)
	{
		roundsUntilAd = ROUNDS_UNTIL_AD_DEFAULT;
		// Each entry into any game counts down one round, e.g. six games until the next ad.
		TopGameState.anyGameState.enterStateEvent += countDownRounds;
	}

	private void countDownRounds()
	{
		roundsUntilAd--;
	}

	public override void enter()
	{
		base.enter();

		// No ads if player has purchased anything
		bool noAds = ValvorioUnibillStore.hasPlayerMadeAnyPurchasesEver();

		// An ad is shown only for players with no purchase once the count reaches zero or below.
		if (!noAds && roundsUntilAd < 1)
		{
			// Handle acceptance and failure of showing ad
			AdProvider.adClosedEvent -= goToNextState;
			AdProvider.adClosedEvent += goToNextState;
			ValvorioAdSystem.noAdFoundTimeoutEvent -= goToNextState;
			ValvorioAdSystem.noAdFoundTimeoutEvent += goToNextState;

			ValvorioAnalytics.reportAd(ValvorioAnalytics.AdShownType.Interstitial);
			ValvorioAdSystem.show();
		}
		else
			goToNextState();

		// Signal UI to update if need be
		if (roundsUntilAd <= 0)
			roundsUntilAd = ROUNDS_UNTIL_AD_DEFAULT;

		// Notify the potential listener if any...
		if (roundUntilAdUpdatedEvent != null)
			roundUntilAdUpdatedEvent();

		// Play also leaves this state, so the player is never stuck waiting for the ad.
		EventManager.StartListening(ValvorioEvent.Play, goToNextState);
	}

	public override void exit()
	{
		EventManager.StopListening(ValvorioEvent.Play, goToNextState);

		// Clean-up...
		AdProvider.adClosedEvent -= goToNextState;
		ValvorioAdSystem.noAdFoundTimeoutEvent -= goToNextState;

		base.exit();
	}

	private void goToNextState()
	{
		// Requests a reload while going back to the pre game menu.
		ValvorioGame.goToState(GameState.preGameState, true); // Start new round cycle
	}
}
