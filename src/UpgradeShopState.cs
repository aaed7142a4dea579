/*
 * Game state for the upgrade shop. enter subscribes five handlers: Back, Play and the three other
 * shop tabs. exit removes the same five. Play buys the coin doubler from the store when no upgrade
 * card is centered. Otherwise it buys the next level of the centered upgrade with tokens.
 */
using UnityEngine;

public class UpgradeShopState : GameState
{
	public UpgradeShopState (GameStateID _id) : base(_id) {
	}

	#region implemented abstract members of GameState

	public override void enter ()
	{
        EventManager.StartListening(ValvorioEvent.Back, backToMenu);
        EventManager.StartListening(ValvorioEvent.Play, tryToUpgrade);
        EventManager.StartListening(ValvorioEvent.CharacterSelect, goToCharacters);
        EventManager.StartListening(ValvorioEvent.WeaponSelect, goToWeapons);
        EventManager.StartListening(ValvorioEvent.SuperWeaponSelect, goToSuperWeapons);
		base.enter();
	}

	public override void exit ()
	{
        EventManager.StopListening(ValvorioEvent.Back, backToMenu);
        EventManager.StopListening(ValvorioEvent.Play, tryToUpgrade);
        EventManager.StopListening(ValvorioEvent.CharacterSelect, goToCharacters);
        EventManager.StopListening(ValvorioEvent.WeaponSelect, goToWeapons);
        EventManager.StopListening(ValvorioEvent.SuperWeaponSelect, goToSuperWeapons);
		base.exit();
	}
	#endregion
	
	void goToCharacters() {
		ValvorioGame.goToState(GameState.characterSelectState, false, true);
	}
	
	void goToWeapons() {
		ValvorioGame.goToState(GameState.weaponSelectState, false, true);
	}
	
	void goToSuperWeapons() {
		ValvorioGame.goToState(GameState.superWeaponState, false, true);
	}
	
	void backToMenu() {
		ValvorioGame.goToState(GameState.preGameState, false, false);
	}
	
	void tryToUpgrade() {
		var centeredCard = UpgradeShopUI.centeredUpgradeCard;
		
		// A null card means the coin doubler item is in focus. Play does nothing once the doubler
		// is enabled.
		if (centeredCard == null) {
			if (CoinDoubler.isEnabled) {
				return;
			}
			
			var coinDoublerProduct = ValvorioUnibillStore.findCoinDoublerProduct();
			// If the product lookup fails, the user sees a store error, a warning is logged and no
			// purchase is requested.
			if (coinDoublerProduct == null) {
				var runtimeNote = new ValvorioDialogNote("UI-Icon-Check");
				runtimeNote.show("STORE ERROR", "PLEASE TRY AGAIN LATER.");
				Debug.LogWarning("No matching product found for COIN DOUBLER!");
				return;
			}
			
			// The purchase is handed to UIPurchaseDispatcher. This method neither waits for the
			// result nor handles it.
			UIPurchaseDispatcher.requestPurchase(coinDoublerProduct);
		}
		else {
			UpgradeClass upgradeClass = centeredCard.data;
			
			// A maxed-out upgrade gets only the locked sound, and no tokens are charged.
			if (upgradeClass.isMaxedOut()) {
				AudioManager.playEffect(AudioID.ButtonLocked);
				return;
			}
			
			int cost = upgradeClass.getPrice();
			// For example, with 5 tokens and a price of 5 the upgrade levels up and the balance
			// becomes 0. With a price of 6 only the note shows and nothing changes.
			if (PlayerGameData.activeInstance.tokenWallet.tokens >= cost) {
				upgradeClass.levelUp();
				TokenWallet.giveTokens(-cost);
				TokenWallet.save();
			} else {
				var runtimeNote = new ValvorioDialogNote("UI-Icon-Check");
				runtimeNote.show("NOT ENOUGH TOKENS", "Get more tokens from the Win Prize slot machine!");
			}
		}
	}
}
