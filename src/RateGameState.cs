/// <summary>
/// Pass-through state: on entry it opens the rating page, then goes straight back to post-game.
/// </summary>
public class RateGameState : GameState
{
	public RateGameState(GameStateID _id) : base(_id)
	{
	}

	public override void enter()
	{
		base.enter();

		ValvorioUniRate.goToRateGameDirectly();

		returnToPostGame();
	}

	public override void exit()
	{
		base.exit();
	}

	private void returnToPostGame()
	{
		ValvorioGame.goToState(GameState.postGameState);
	}
}
