/*
 * Base class and registry for all game states. Each constructor stores the new instance in a
 * static dictionary keyed by its id, so a second state with the same id throws from
 * Dictionary.Add. Most states are built by static field initializers. Three are built later by
 * initializeOutsideFieldInitializers. Subclasses override enter and exit and call base to raise
 * the matching event.
 */
using System;
using System.Collections.Generic;

public class GameState
{
	#region Game state declarations

	public static FreeGiftState freeGiftState;
	public static EndGameWaitState endGameWaitState; // Special entry point...
	public static InterstitialAdState interstitialAdState; // Another special entry point...

	public static Dictionary<GameStateID, GameState> states;
	private static bool isInitialized = false;
	#endregion

	public GameState(GameStateID _id)
	{
		// Created lazily because the static state fields below run this constructor during type
		// initialization, and the dictionary field has no initializer of its own.
		if (states == null)
			states = new Dictionary<GameStateID, GameState>();

		id = _id;
		states.Add(id, this);
	}

	public GameStateID id { get; private set; }

	public event Action enterStateEvent;
	public event Action exitStateEvent;

	public static PreGameState preGameState = new PreGameState(GameStateID.PreGame);
	public static OptionsState optionsState = new OptionsState(GameStateID.Options);
	public static CharacterSelectState characterSelectState = new CharacterSelectState(GameStateID.CharacterSelect);
	public static WeaponSelectState weaponSelectState = new WeaponSelectState(GameStateID.WeaponSelect);
	public static SuperWeaponState superWeaponState = new SuperWeaponState(GameStateID.SuperWeaponSelect);
	public static UpgradeShopState upgradeShopState = new UpgradeShopState(GameStateID.UpgradeShop);
	public static PlayGameState playGameState = new PlayGameState(GameStateID.Play);
	public static PauseGameState pauseGameState = new PauseGameState(GameStateID.Pause);
	public static PostGameState postGameState = new PostGameState(GameStateID.PostGame);
	public static WinPrizeState winPrizeState = new WinPrizeState(GameStateID.WinPrize);
	public static EarnCoinState earnCoinState = new EarnCoinState(GameStateID.EarnCoins);
	public static CharacterTrialState characterTrialState = new CharacterTrialState(GameStateID.CharacterTrial);
	public static RateGameState rateGameState = new RateGameState(GameStateID.RateGameState);
	public static DevOptionsState devOptionsState = new DevOptionsState(GameStateID.DevOptions);

	/// <summary>
	/// This must be called by an external object in DefaultExecutionOrder. This is safety thing for rare occassions.
	/// </summary>
	public static void initializeOutsideFieldInitializers()
	{
		// The guard makes repeat calls do nothing, so the three states register only once and no
		// duplicate key is added.
		if (isInitialized)
			return;

		freeGiftState = new FreeGiftState(GameStateID.FreeGift);
		endGameWaitState = new EndGameWaitState(GameStateID.EndGameWait);
		interstitialAdState = new InterstitialAdState(GameStateID.InterstitialAdState);

		isInitialized = true;
	}

	/// <summary>
	/// The events are raised only when they have subscribers; most subclasses call this after
	/// registering their own listeners.
	/// </summary>
	public virtual void enter()
	{
		if (enterStateEvent != null)
			enterStateEvent();
	}

	public virtual void exit()
	{
		if (exitStateEvent != null)
			exitStateEvent();
	}
}
