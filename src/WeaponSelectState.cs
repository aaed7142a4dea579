/*
 * Game state for weapon selection. enter subscribes five handlers: Back, Play and the three other
 * shop tabs. exit removes the same five. Play acts on WeaponSelectUI's centered card: an owned
 * weapon is selected, and an unowned one is offered for purchase if the store has a product for
 * it. Back returns to the pre-game state.
 */
using UnityEngine;

public class WeaponSelectState : GameState
{
	public WeaponSelectState (GameStateID _id) : base(_id) {
	}

	#region implemented abstract members of GameState

	public override void enter ()
	{
        EventManager.StartListening(ValvorioEvent.Back, exitCancel);
        EventManager.StartListening(ValvorioEvent.Play, tryToSelectWeapon);
        EventManager.StartListening(ValvorioEvent.CharacterSelect, goToCharacters);
        EventManager.StartListening(ValvorioEvent.UpgradeShop, goToUpgrades);
        EventManager.StartListening(ValvorioEvent.SuperWeaponSelect, goToSuperWeapons);
		base.enter();
	}

	public override void exit ()
	{
        EventManager.StopListening(ValvorioEvent.Back, exitCancel);
        EventManager.StopListening(ValvorioEvent.Play, tryToSelectWeapon);
        EventManager.StopListening(ValvorioEvent.CharacterSelect, goToCharacters);
        EventManager.StopListening(ValvorioEvent.UpgradeShop, goToUpgrades);
        EventManager.StopListening(ValvorioEvent.SuperWeaponSelect, goToSuperWeapons);
		base.exit();
	}
	#endregion

	void goToCharacters() {
		ValvorioGame.goToState(GameState.characterSelectState, false, true);
	}

	void goToUpgrades() {
		ValvorioGame.goToState(GameState.upgradeShopState, false, true);
	}
	
	void goToSuperWeapons() {
		ValvorioGame.goToState(GameState.superWeaponState, false, true);
	}

	/// <summary>
	/// Uses the same ownership check as tryToSelectWeapon, but only sets the selected weapon,
	/// without the refresh or the purchase path.
	/// </summary>
	void commitSelection() {
		if (WeaponSelectUI.centermostCard != null  &&  WeaponSelectUI.centermostCard.weaponData.isOwned) {
			WeaponManager.selectedWeapon = WeaponSelectUI.centermostCard.weaponID;
		}
	}
	void exitCancel() {
		ValvorioGame.goToState(GameState.preGameState, false, false);
	}
	
	void tryToSelectWeapon() {
		if (WeaponSelectUI.centermostCard != null  &&  WeaponSelectUI.centermostCard.weaponData.isOwned) {
			WeaponManager.selectedWeapon = WeaponSelectUI.centermostCard.weaponID;
			// Raises WeaponSelectUI's forced update so its listeners see the new selection, even
			// though the centered card did not change.
			WeaponSelectUI.forcedUpdateCenterMostCardEvent();
		}
		else {
			// No centered card means there is nothing to select or buy.
			if (WeaponSelectUI.centermostCard == null)
				return;
			
			ValvorioProduct unibillProduct = ValvorioUnibillStore.findMatchingProduct( WeaponSelectUI.centermostCard.weaponData.weaponID );
			// Without a store product the note says the weapon is lottery-only, and the weapon id
			// is logged.
			if (unibillProduct == null) {
				var runtimeNote = new ValvorioDialogNote("UI-Icon-Check");
				runtimeNote.show("Weapon locked", "This weapon is currently only unlockable via the prize lottery");
				
				Debug.LogWarning("No matching product found for focused weapon! Looked for/was focused: " + WeaponSelectUI.centermostCard.weaponData.weaponID);
				return;
			}
			
			// The purchase request is handed off. Ownership is not checked again here.
			UIPurchaseDispatcher.requestPurchase(unibillProduct);
		}
	}
}
