/// <summary>
/// Character trial screen. Forward goes to the pre-game menu and Back returns to post-game, both
/// with the default transition. Listeners are added on enter and removed on exit.
/// </summary>
public class CharacterTrialState : GameState
{
	public CharacterTrialState(GameStateID _id) : base(_id)
	{
	}

	public override void enter()
	{
		EventManager.StartListening(ValvorioEvent.Back, backToPostGame);
		EventManager.StartListening(ValvorioEvent.Forward, characterSelected);

		base.enter();
	}

	public override void exit()
	{
		EventManager.StopListening(ValvorioEvent.Back, backToPostGame);
		EventManager.StopListening(ValvorioEvent.Forward, characterSelected);
		
		base.exit();
	}

	private void characterSelected()
	{
		// Return to preplay
		ValvorioGame.goToState(GameState.preGameState);
	}

	private void backToPostGame()
	{
		// Return to postgame
		ValvorioGame.goToState(GameState.postGameState, false, false);
	}
}
