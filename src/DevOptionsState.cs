/// <summary>
/// Developer options screen. Its only handler sends Back to the options state, and it listens only
/// between enter and exit.
/// </summary>
public class DevOptionsState : GameState
{
	public DevOptionsState(GameStateID _id) : base(_id)
	{
	}

	public override void enter()
	{
		EventManager.StartListening(ValvorioEvent.Back, exitToOptions);

		base.enter();
	}

	public override void exit()
	{
		EventManager.StopListening(ValvorioEvent.Back, exitToOptions);
		
		base.exit();
	}

	private void exitToOptions()
	{
		ValvorioGame.goToState(GameState.optionsState);
	}
}
