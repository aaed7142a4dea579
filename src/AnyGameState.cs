// This is a special state because of how everything is so different on the game end points...
public class AnyGameState : GameState
{
	public AnyGameState(GameStateID _id) : base(_id)
	{
	}

	public override void enter()
	{
		// To handle what happens on a "Back" from the pause menu...
		GameState.postGameState.enterStateEvent -= changeState;
		GameState.postGameState.enterStateEvent += changeState;

		base.enter();
	}

	public override void exit()
	{
		// To handle what happens on a "Back" from the pause menu...
		GameState.postGameState.enterStateEvent -= changeState;
		
		base.exit();
	}

	private void changeState()
	{
		TopGameState.goToState(TopGameState.anyMenuState);
	}
}
