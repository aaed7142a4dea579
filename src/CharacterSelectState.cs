/***********************************

  *Subsystems entered
	CharacterSelect

  *Subsystems Exited
	CharacterSelect

 ***********************************/

using UnityEngine;

public class CharacterSelectState : GameState
{
	public CharacterSelectState(GameStateID _id)
		: base(_id)
	{
	}

	/// <summary>
	/// Each StartListening here has a matching StopListening in exit; dropping either half would
	/// leave a handler firing in other states.
	/// </summary>
	public override void enter()
	{
		EventManager.StartListening(ValvorioEvent.Back, exitCancel);
		EventManager.StartListening(ValvorioEvent.Play, tryToSelectCharacter);
		EventManager.StartListening(ValvorioEvent.WeaponSelect, goToWeapons);
		EventManager.StartListening(ValvorioEvent.UpgradeShop, goToUpgrades);
		EventManager.StartListening(ValvorioEvent.SuperWeaponSelect, goToSuperWeapons);

		// Last...
		base.enter();
	}

	public override void exit()
	{
		EventManager.StopListening(ValvorioEvent.Back, exitCancel);
		EventManager.StopListening(ValvorioEvent.Play, tryToSelectCharacter);
		EventManager.StopListening(ValvorioEvent.WeaponSelect, goToWeapons);
		EventManager.StopListening(ValvorioEvent.UpgradeShop, goToUpgrades);
		EventManager.StopListening(ValvorioEvent.SuperWeaponSelect, goToSuperWeapons);

		// Last...
		base.exit();
	}

	/// <summary>
	/// skipTransition is true, so the shop and selection screens switch at once instead of waiting
	/// for the fill transition.
	/// </summary>
	private void goToWeapons()
	{
		ValvorioGame.goToState(GameState.weaponSelectState, false, true);
	}

	private void goToUpgrades()
	{
		ValvorioGame.goToState(GameState.upgradeShopState, false, true);
	}
	
	private void goToSuperWeapons()
	{
		ValvorioGame.goToState(GameState.superWeaponState, false, true);
	}
	
	/// <summary>
	/// Selects only when a card is centred and its character is unlocked; a null card does nothing.
	/// </summary>
	private void commitSelection()
	{
		if (FocusedCharacter.centermostCard != null)
			if (FocusedCharacter.centermostCard.characterData.isUnlocked)
				CharacterSelectorCard.selectFocusedCharacter();
	}

	/// <summary>
	/// Back returns to the main menu through the normal transition.
	/// </summary>
	private void exitCancel()
	{
		ValvorioGame.goToState(GameState.preGameState);
	}

	private void tryToSelectCharacter()
	{
		// The check short-circuits: with no centred card it still calls selectFocusedCharacter,
		// and only a locked character reaches the store lookup.
		if (FocusedCharacter.centermostCard == null || FocusedCharacter.centermostCard.characterData.isUnlocked)
		{
			CharacterSelectorCard.selectFocusedCharacter();
			// Raises the centre-card update directly so the shown selection refreshes at once.
			FocusedCharacter.forcedUpdateCenterMostCardEvent(); // Quick and dirty instant update
		}
		else
		{
			// Check if product exists
			ValvorioProduct product =
				ValvorioUnibillStore.findMatchingProduct(FocusedCharacter.centermostCard.characterData.id);
			// With no store product matching the character id, it shows a note that the character
			// comes only from the prize machine and logs the id instead of starting a purchase.
			if (product == null)
			{
				ValvorioDialogNote note = new ValvorioDialogNote("UI-Icon-Check");
				note.show("Character locked", "This character is currently only unlockable from the Prize Machine.");
				Debug.LogWarning("No matching product found for focused character! Looked for/was focused: "
					+ FocusedCharacter.centermostCard.characterData.id);
			}
			else
				UIPurchaseDispatcher.requestPurchase(product);
		}
	}
}
