/*
 * Keeps a name label in step with whichever character card is centered, through
 * FocusedCharacter.centermostCardChangedEvent. Awake subscribes and draws once so the text is
 * right before any change arrives. Unlocked characters show their name in white and hide
 * infoLabel. Locked characters show grey text, and the group decides the text and whether
 * infoLabel shows.
 */
using UnityEngine;

public class CharacterNameLabel : MonoBehaviour
{
	[SerializeField]
	private UILabel label;
	
	[SerializeField]
	private UILabel infoLabel;

	void Reset()
	{
		label = GameObjectExtensions.GetComponentsInChildrenFirstSingleFound<UILabel>(this, true);
	}

	void Awake()
	{
		// Removing the handler before adding it keeps it registered only once if Awake runs again.
		FocusedCharacter.centermostCardChangedEvent -= updateText;
		FocusedCharacter.centermostCardChangedEvent += updateText;

		updateText();
	}

	private void updateText()
	{
		// With no centered card only the text is blanked; the color and infoLabel keep their last
		// state.
		if (FocusedCharacter.centermostCard == null) {
			label.text = string.Empty;
			return;
		}
		
		if (FocusedCharacter.centermostCard.characterData.isUnlocked) {
			label.text = FocusedCharacter.centermostCard.characterData.displayName.ToUpperInvariant();
			label.color = Color.white;
			infoLabel.enabled = false;
		}
		else {
			// A group value with no case here leaves the text and infoLabel unchanged, but the
			// color still turns grey below.
			switch (FocusedCharacter.centermostCard.characterData.characterGroup) {
				default:
				break;
				case CharacterGroup.BuyOnly:
					label.text = FocusedCharacter.centermostCard.characterData.displayName.ToUpperInvariant();
					infoLabel.enabled = true;
				break;
				case CharacterGroup.Mystery:
					label.text = "???";
					infoLabel.enabled = true;
				break;
				case CharacterGroup.Default:
					label.text = FocusedCharacter.centermostCard.characterData.displayName.ToUpperInvariant();
					infoLabel.enabled = false;
				break;
			}
			
			label.color = Color.grey;
		}
	}
}
