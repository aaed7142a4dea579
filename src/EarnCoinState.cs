/// <summary>
/// On entry it reports an earn-coins ad to analytics and shows an ad. It then ties the Back handler
/// to the gift button's visibility event, so Back returns to post-game only while that button
/// allows it. Exit unhooks the event and stops listening.
/// </summary>
public class EarnCoinState : GameState
{
	public EarnCoinState(GameStateID _id) : base(_id)
	{
	}

	public override void enter()
	{
		ValvorioAnalytics.reportAd(ValvorioAnalytics.AdShownType.EarnCoins);
		ValvorioAdSystem.show();
		handleBackButtonAvailability(true);
		GiftButton.backButtonVisibilityChanged += handleBackButtonAvailability;

		base.enter();
	}

	private void handleBackButtonAvailability(bool _isBackAvailable)
	{
		if (_isBackAvailable)
			EventManager.StartListening(ValvorioEvent.Back, backToPostGame);
		else
			EventManager.StopListening(ValvorioEvent.Back, backToPostGame);
	}
	
	public override void exit()
	{
		GiftButton.backButtonVisibilityChanged -= handleBackButtonAvailability;
		handleBackButtonAvailability(false);
		
		base.exit();
	}

	private void backToPostGame()
	{
		ValvorioGame.goToState(GameState.postGameState);
	}
}
