using UnityEngine;

public class EndGameWaitState : GameState
{
	public const float DELAY_EXIT_GAME = 1.7f;
	
	/// <summary>
	/// To control the forced delay for the interstitial ad.
	/// </summary>
	private static Timer deathDelayTimer;
	
	public EndGameWaitState(GameStateID _id) : base(_id)
	{
	}

	public override void enter()
	{
		// Created once and kept across scene loads, so later entries reuse the same timer.
		if (deathDelayTimer == null) // Initializes only once when entering the wait state!
		{
			deathDelayTimer = Timer.create();
			deathDelayTimer.name = "DeathDelayTimer";
			// We must do this work around for objects that persist by state because of how the game is back bone...
			GameObject.DontDestroyOnLoad(deathDelayTimer.gameObject);
		}

		base.enter();

		// Setup delay timer...
		deathDelayTimer.setTimer(DELAY_EXIT_GAME, exitPlay, false);
	}

	public override void exit()
	{
		// Cancel 'em if interrupted, so no mess!
		deathDelayTimer.resetClear();
		
		base.exit();
	}

	private void exitPlay()
	{
		ValvorioGame.goToState(GameState.postGameState);
	}
}
