public class AnyMenuState : GameState
{
	public AnyMenuState(GameStateID _id) : base(_id)
	{
	}

	public override void enter()
	{
		// To handle what happens on a "Back" from the pause menu...
		GameState.playGameState.enterStateEvent -= changeState;
		GameState.playGameState.enterStateEvent += changeState;

		base.enter();
	}
	
	public override void exit()
	{
		// To handle what happens on a "Back" from the pause menu...
		GameState.playGameState.enterStateEvent -= changeState;
		
		base.exit();
	}

	private void changeState()
	{
		TopGameState.goToState(TopGameState.anyGameState);
	}
}
