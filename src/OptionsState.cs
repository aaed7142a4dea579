/// <summary>
/// Options screen. Back goes to pre-game, and a completed tap pattern opens developer options. The
/// tap handler is removed before it is added, so repeated enters never subscribe it twice.
/// </summary>
public class OptionsState : GameState
{
	public OptionsState(GameStateID _id)
		: base(_id)
	{
	}

	public override void enter()
	{
		EventManager.StartListening(ValvorioEvent.Back, exitToPreGame);
		
		TapPatternTracker.patternCompletedEvent -= goToDevOptions;
		TapPatternTracker.patternCompletedEvent += goToDevOptions;

		base.enter();
	}

	public override void exit()
	{
		EventManager.StopListening(ValvorioEvent.Back, exitToPreGame);

		TapPatternTracker.patternCompletedEvent -= goToDevOptions;
		
		base.exit();
	}

	private void exitToPreGame()
	{
		ValvorioGame.goToState(GameState.preGameState);
	}
	
	private void goToDevOptions()
	{
		ValvorioGame.goToState(GameState.devOptionsState);
	}
}
