/// <summary>
/// Active gameplay state. Back pauses, and PlayerDeath plays the slam-in sound and moves to the
/// end-game wait state, which ValvorioGame commits without a transition. Both listeners are removed
/// on exit.
/// </summary>
public class PlayGameState : GameState
{
	public PlayGameState(GameStateID _id)
		: base(_id)
	{
	}

	public override void enter()
	{
		EventManager.StartListening(ValvorioEvent.Back, pauseGame);
		EventManager.StartListening(ValvorioEvent.PlayerDeath, exitPlayToWaitState);

		base.enter();
	}

	public override void exit()
	{
		EventManager.StopListening(ValvorioEvent.Back, pauseGame);
		EventManager.StopListening(ValvorioEvent.PlayerDeath, exitPlayToWaitState);
		
		base.exit();
	}

	private void pauseGame()
	{
		ValvorioGame.goToState(GameState.pauseGameState);
	}

	private void exitPlayToWaitState()
	{
		AudioManager.playEffect(AudioID.SlamInScreen);
		ValvorioGame.goToState(GameState.endGameWaitState);
	}
}
