/*
 * Post-game screen that routes five UI events to their states: free gift, win prize, earn coins,
 * character trial and Back. Every listener is registered on enter and removed on exit, so none
 * fire from other states.
 */
using Random = UnityEngine.Random;

public class PostGameState : GameState
{
	public PostGameState(GameStateID _id) : base(_id)
	{
	}

	public override void enter()
	{
		EventManager.StartListening(ValvorioEvent.Back, returnToMenu);
		EventManager.StartListening(ValvorioEvent.FreeGift, freeGift);
		EventManager.StartListening(ValvorioEvent.WinPrize, winPrize);
		EventManager.StartListening(ValvorioEvent.EarnCoin, earnCoin);
		EventManager.StartListening(ValvorioEvent.CharacterTrial, characterTrial);

		base.enter();
	}

	public override void exit()
	{
		EventManager.StopListening(ValvorioEvent.Back, returnToMenu);
		EventManager.StopListening(ValvorioEvent.FreeGift, freeGift);
		EventManager.StopListening(ValvorioEvent.WinPrize, winPrize);
		EventManager.StopListening(ValvorioEvent.EarnCoin, earnCoin);
		EventManager.StopListening(ValvorioEvent.CharacterTrial, characterTrial);

		base.exit();
	}

	private void characterTrial()
	{
		ValvorioGame.goToState(GameState.characterTrialState);
	}

	private void freeGift()
	{
		ValvorioGame.goToState(GameState.freeGiftState);
	}

	private void winPrize()
	{
		ValvorioGame.goToState(GameState.winPrizeState);
	}

	private void earnCoin()
	{
		ValvorioGame.goToState(GameState.earnCoinState);
	}

	/// <summary>
	/// Back skips the transition and enters the interstitial ad state, which decides whether to
	/// show an ad before reloading into pre-game.
	/// </summary>
	private void returnToMenu()
	{
		// Proceed to total game score ad...
		ValvorioGame.goToState(GameState.interstitialAdState, false, true);
	}
}
