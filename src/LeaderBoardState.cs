/*
 * Leaderboard screen whose only action returns to the pre-game menu on Back, listening only
 * between enter and exit.
 */
using UnityEngine;

public class LeaderBoardState : GameState
{
	public LeaderBoardState(GameStateID _id) : base(_id)
	{
	}
	
	public override void enter()
	{
		EventManager.StartListening(ValvorioEvent.Back, returnToMenu);

		base.enter();
	}
	
	public override void exit()
	{
		EventManager.StopListening(ValvorioEvent.Back, returnToMenu);

		base.exit();
	}

	private void returnToMenu()
	{
		ValvorioGame.goToState(GameState.preGameState);
	}
}
