/*
 * Chooses which button object shows for the centered character, refreshing on
 * FocusedCharacter.centermostCardChangedEvent. Unlocked characters, or no centered card, get the
 * unlocked button. Locked Default and BuyOnly characters get a purchase button priced from
 * ValvorioUnibillStore. Locked Mystery characters get the mystery info instead.
 */
using UnityEngine;

public class CharacterSelectButton : MonoBehaviour
{
	[SerializeField]
	private GameObject unlockedButton;
	
	[SerializeField]
	private GameObject notAvailableFromPrizeMachineLabel;
	
	[SerializeField]
	private GameObject lockedPurchaseButton;
	
	[SerializeField]
	private UILabel purchasePriceLabel;
	
	[SerializeField]
	private GameObject lockedMysteryInfo;

	void Awake()
	{
		FocusedCharacter.centermostCardChangedEvent -= update;
		FocusedCharacter.centermostCardChangedEvent += update;
		
		update();
	}
	
	[ContextMenu("Update button state based on focused character")]
	private void update()
	{
		// A null card is treated like an unlocked one, so the unlocked button shows before any
		// card is centered.
		if (FocusedCharacter.centermostCard == null || FocusedCharacter.centermostCard.characterData.isUnlocked) {
			unlockedButton.SetActive( true );
			lockedPurchaseButton.SetActive( false );
			lockedMysteryInfo.SetActive( false );
		}
		else {
			// A group value with no case leaves the purchase button and the mystery info in their
			// previous states.
			unlockedButton.SetActive( false );
			
			switch (FocusedCharacter.centermostCard.characterData.characterGroup) {
				default:
				break;
				case CharacterGroup.Default: showPurchaseButton( FocusedCharacter.centermostCard.characterData.id ); break;
				case CharacterGroup.BuyOnly: showPurchaseButton( FocusedCharacter.centermostCard.characterData.id ); break;
				case CharacterGroup.Mystery: lockedPurchaseButton.SetActive( false ); lockedMysteryInfo.SetActive( true ); break;
			}
		}
	}

	/// <summary>
	/// Looks up the store product for the id. If there is none, both locked objects are hidden, and
	/// because the caller has already hidden the unlocked button, no button shows at all.
	/// </summary>
	private void showPurchaseButton(CharacterID _id)
	{
		ValvorioProduct unibillProduct = ValvorioUnibillStore.findMatchingProduct( _id );
		if (unibillProduct == null) {
			lockedPurchaseButton.SetActive( false );
			lockedMysteryInfo.SetActive( false );
			return;
		}
		
		purchasePriceLabel.text = unibillProduct.userDisplayablePrice;
		lockedPurchaseButton.SetActive( true );
		lockedMysteryInfo.SetActive( false );
	}

}
