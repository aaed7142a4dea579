/*
 * Game state for the prize machine. enter subscribes to Back, WinPrize and Play, and exit removes
 * the same three. WinPrize charges the prize cost in coins and raises startRollingEvent, whose
 * listeners run the roll. Play equips the last rolled character or weapon and returns to the
 * pre-game state.
 */
using System;

using UnityEngine;

public class WinPrizeState : GameState
{
	public enum PrizeState {
		ReadyToRoll,
		DisplayingPrize
	}
	
	public static event Action startRollingEvent;
	
	public WinPrizeState (GameStateID _id) : base(_id) {
	}
	
	#region implemented abstract members of GameState
	
	public override void enter ()
	{
        EventManager.StartListening(ValvorioEvent.Back, backToPostGame);
        EventManager.StartListening(ValvorioEvent.WinPrize, rollForPrize);
        EventManager.StartListening(ValvorioEvent.Play, goPlayWithNewToy);
		base.enter();
	}
	
	public override void exit ()
	{
        EventManager.StopListening(ValvorioEvent.Back, backToPostGame);
        EventManager.StopListening(ValvorioEvent.WinPrize, rollForPrize);
        EventManager.StopListening(ValvorioEvent.Play, goPlayWithNewToy);
		base.exit();
	}
	#endregion

	void rollForPrize() {
		// Coins are deducted and saved before startRollingEvent fires.
		PlayerGameData.activeInstance.coinWallet.coins -= PostGameStripe.PRIZE_COST;
		CoinWallet.save();
		
		// With no subscribers nothing rolls, but the coins are already spent.
		if (startRollingEvent != null)
			startRollingEvent();
	}
	
	void goPlayWithNewToy() {
		var lastRolledPrize = WinPrizeStateUI.lastRolledPrize;
		
		// Any other prize type, or none, equips nothing, but the state still returns to pre-game.
		if (lastRolledPrize is WinPrizeStateUI.CharacterPrize) {
			var characterPrize = lastRolledPrize as WinPrizeStateUI.CharacterPrize;
			var characterName = characterPrize.character.name;
			CharacterSelector.select(characterName);
		}
		else if (lastRolledPrize is WinPrizeStateUI.WeaponPrize) {
			var weaponPrize = lastRolledPrize as WinPrizeStateUI.WeaponPrize;
			var weaponID = weaponPrize.weaponID;

			WeaponManager.selectedWeapon = weaponID;
		}
		
		ValvorioGame.goToState(GameState.preGameState, true, false);
	}
	
	void backToPostGame() {
		ValvorioGame.goToState(GameState.postGameState, false, false);
	}
}
