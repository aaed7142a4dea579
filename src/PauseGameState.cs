/// <summary>
/// Pause screen where Back resumes by going to the play state; the Back listener exists only while
/// paused.
/// </summary>
public class PauseGameState : GameState
{
	public PauseGameState(GameStateID _id)
		: base(_id)
	{
	}

	public override void enter()
	{
		EventManager.StartListening(ValvorioEvent.Back, resumeGame);

		base.enter();
	}

	public override void exit()
	{
		EventManager.StopListening(ValvorioEvent.Back, resumeGame);
		
		base.exit();
	}

	private void resumeGame()
	{
		ValvorioGame.goToState(GameState.playGameState);
	}
}
