/*
 * Game state for the special weapon screen. enter subscribes five handlers: Back, Play and the
 * three other shop tabs. exit removes the same five, so they act only while this state is current.
 * Play works on the card centered in SuperWeaponSelectUI, either selecting it or buying its next
 * level with tokens.
 */
using UnityEngine;

public class SuperWeaponState : GameState
{
	public SuperWeaponState(GameStateID _id) : base( _id ) {
	}
	
	#region implemented abstract members of GameState
	public override void enter ()
	{
        EventManager.StartListening(ValvorioEvent.Back, backToMenu);
        EventManager.StartListening(ValvorioEvent.Play, tryToUpgrade);
        EventManager.StartListening(ValvorioEvent.CharacterSelect, goToCharacters);
        EventManager.StartListening(ValvorioEvent.WeaponSelect, goToWeapons);
        EventManager.StartListening(ValvorioEvent.UpgradeShop, goToUpgrades);
		base.enter();
	}

	public override void exit ()
	{
        EventManager.StopListening(ValvorioEvent.Back, backToMenu);
        EventManager.StopListening(ValvorioEvent.Play, tryToUpgrade);
        EventManager.StopListening(ValvorioEvent.CharacterSelect, goToCharacters);
        EventManager.StopListening(ValvorioEvent.WeaponSelect, goToWeapons);
        EventManager.StopListening(ValvorioEvent.UpgradeShop, goToUpgrades);
		base.exit();
	}
	#endregion

	void goToCharacters() {
		ValvorioGame.goToState(GameState.characterSelectState, false, true);
	}
	
	void goToWeapons() {
		ValvorioGame.goToState(GameState.weaponSelectState, false, true);
	}
	
	void goToUpgrades() {
		ValvorioGame.goToState(GameState.upgradeShopState, false, true);
	}
	
	void backToMenu() {
		ValvorioGame.goToState(GameState.preGameState, false, false);
	}
	
	void tryToUpgrade() {
		SuperWeaponCard centeredCard = SuperWeaponSelectUI.centeredCard;
		
		if (centeredCard == null) {
			ValvorioDialogNote runtimeNote = new ValvorioDialogNote("UI-Icon-Check");
			runtimeNote.show("ERROR", "ERROR WITH SUPER WEAPON CARD");
			Debug.LogWarning("NO SUPER WEAPON CARD FOUND ON GAMEOBJECT!");
			return;
		}
		
		var data = centeredCard.data;

		// A weapon that is not selected is selected on the first Play, and a later Play upgrades
		// it. Level 0 weapons skip selection and go straight to buying. For example, at level 2 of
		// 3 with 10 tokens and a cost of 6, the level becomes 3 and 4 tokens remain.
		if (data.weaponID == SuperWeaponManager.selectedSuper || data.currentLevel == 0) {
			if (data.currentLevel < data.maxLevel) {
				int cost = data.getNextCost();
				// A cost equal to the balance is accepted and leaves zero tokens.
				if (PlayerGameData.activeInstance.tokenWallet.tokens >= cost) {
					// The level rises before the tokens are taken. Giving a negative amount spends
					// tokens, and save then stores the new balance.
					data.currentLevel++;
					TokenWallet.giveTokens (-cost);
					TokenWallet.save ();
				} else {
					ValvorioDialogNote runtimeNote = new ValvorioDialogNote("UI-Icon-Check");
					runtimeNote.show("NOT ENOUGH TOKENS", "Get more tokens from the Win Prize slot machine!");
				}
			} else {
				// At max level only the locked sound plays, and nothing is charged.
				AudioManager.playEffect(AudioID.ButtonLocked);
			}
		} else {
			SuperWeaponManager.selectedSuper = data.weaponID;
		}
	}
}
