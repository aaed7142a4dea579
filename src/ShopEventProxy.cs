/*
 * Drives the shop header text and tab highlight from the current game state. On enable it listens
 * for StateChange and sets every tab background to the palette's dimmed color. It also sets every
 * highlight tween to run from dimmed to full background, then highlights the tab for the current
 * state.
 */
using UnityEngine;

public class ShopEventProxy : MonoBehaviour
{
	[SerializeField] ValvorioLabel headerLabel;
	
	[SerializeField]
	private TweenColor[] highlighters;
	
	[SerializeField]
	private ValvorioUIBackground[] backgroundSprites;
	
	TweenColor previousHighlighted;

	void OnEnable()
	{
		// Setup is skipped entirely while there is no game state to read.
		if (ValvorioGame.Instance == null  ||  ValvorioGame.Instance.currentState == null)
			return;
		
        EventManager.StartListening(ValvorioEvent.StateChange, updateHeader);
		
		for (int index = highlighters.Length-1; index > -1; --index) {
			backgroundSprites[index].ignoreThemeColor = true;
			backgroundSprites[index].sprite.color = ThemeManager.currentPalette.backgroundDimmed;
			
			highlighters[index].from = ThemeManager.currentPalette.backgroundDimmed;
			highlighters[index].to = ThemeManager.currentPalette.background;
		}
		
		// Starting at index 0 means the first update reverses tab 0's tween before playing the
		// chosen tab forward.
		previousHighlighted = highlighters[0];
		
		updateHeader();
	}

	void OnDisable()
	{
		EventManager.StopListening(ValvorioEvent.StateChange, updateHeader);
	}


	void updateHeader()
	{
		switch (ValvorioGame.Instance.currentState.id) {
			// State ids without their own case fall through to the characters header and tab 0.
			default:
			case GameStateID.CharacterSelect:
				headerLabel.setText("CHARACTERS");
			
				// Reversing the old tween and playing the new one forward leaves exactly one tab
				// lit.
				previousHighlighted.PlayReverse();
				previousHighlighted = highlighters[0];
				previousHighlighted.PlayForward();
			break;
			case GameStateID.WeaponSelect:
				headerLabel.setText("WEAPONS");
			
				previousHighlighted.PlayReverse();
				previousHighlighted = highlighters[1];
				previousHighlighted.PlayForward();
			break;
			case GameStateID.SuperWeaponSelect:
				headerLabel.setText("SPECIAL WEAPONS");
			
				previousHighlighted.PlayReverse();
				previousHighlighted = highlighters[2];
				previousHighlighted.PlayForward();
			break;
			case GameStateID.UpgradeShop:
				headerLabel.setText("UPGRADES");
			
				previousHighlighted.PlayReverse();
				previousHighlighted = highlighters[3];
				previousHighlighted.PlayForward();
			break;
		}
	}
}
