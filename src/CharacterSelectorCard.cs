/*
 * One card in the character carousel. CharacterSelectUI sets its references and then calls
 * initialize. initialize loads the CharacterData, subscribes to scroll, palette and centered-card
 * events, and draws the card. updateVisual derives three flags (selected, centered, unlocked) and
 * from them sets the labels, panel color, weapon look and model material. OnEnable repeats the
 * subscriptions once the card is initialized, and OnDisable removes all of them except the palette
 * subscription, which lasts until OnDestroy. A click on a card that is not centered centers it; a
 * click on the centered card raises Play or shows the mystery note.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.Advertisements;

public class CharacterSelectorCard : MonoBehaviour
{
	[Header ("On GameObject")]
	public UIDragScrollView dragScrollView;
	
	[SerializeField]
	private Transform myTransform;
	
	[SerializeField]
	private UISprite backgroundPanel;
	
	[Header ("On Children")]
	public CharacterDataComponent dataComponent;
	
	public CharacterSelectorModel poseModel;
	
	public Transform modelParent;
	
	public ValvorioLabel topLabel, bottomLabel;
	
	[Header ("On Parents")]
	public UIScrollView scrollView;
	
	public UICenterOnChild centerer;

	private CharacterSelectorWeaponUpdater weaponUpdater;
	
	private WeaponVisual weaponVisual;
	
	public CharacterData characterData { get; private set; }
	
	private Color colorPanelHighlight;
	
	private Color colorPanelNeutral;

	public void initialize()
	{
		// The data is looked up by the name of the GameObject holding dataComponent, which is the
		// model instance with "(Clone)" removed, not by displayName or id.
		characterData = CharacterSelector.getCharacterData(dataComponent.name);

		topLabel.setText( characterData.displayName.ToUpperInvariant() );
		bottomLabel.label.enabled = false;

		scrollView.onStoppedMoving -= onScrollViewStoppedMoving;
		scrollView.onStoppedMoving += onScrollViewStoppedMoving;

		ThemeManager.paletteChangedEvent -= updatePalette;
		ThemeManager.paletteChangedEvent += updatePalette;
		// Called once directly so the panel colors are filled in before updateVisual reads them.
		updatePalette( ThemeManager.currentPalette );

		FocusedCharacter.centermostCardChangedEvent -= updateVisual;
		FocusedCharacter.centermostCardChangedEvent += updateVisual;
		updateWeaponVisualReference();
		updateVisual();
		
		// Only the selected character's card centers itself. StartCoroutine needs an active
		// object, hence the activeInHierarchy check; OnEnable runs only on an active object and
		// skips it.
		if (gameObject.activeInHierarchy  &&  poseModel.name == CharacterSelector.selectedCharacter) {
			StartCoroutine( centerOnNextFrame() );
		}
	}


	private void updatePalette(ColorPalette _palette)
	{
		colorPanelHighlight = _palette.panelHighlight;
		colorPanelNeutral = _palette.panel;
	}
	
	void OnEnable()
	{
		// OnEnable can run before initialize when the card first becomes active. A null
		// characterData means initialize has not run yet, so subscribing is left to it.
		if (characterData == null) {
			return;
		}
		
		scrollView.onStoppedMoving -= onScrollViewStoppedMoving;
		scrollView.onStoppedMoving += onScrollViewStoppedMoving;
		
		FocusedCharacter.centermostCardChangedEvent -= updateVisual;
		FocusedCharacter.centermostCardChangedEvent += updateVisual;
		updateWeaponVisualReference();
		updateVisual();
		
		if (poseModel.name == CharacterSelector.selectedCharacter) {
			StartCoroutine( centerOnNextFrame() );
		}
	}

	/// <summary>
	/// Keeps the last WeaponVisual in child order that is not flagged isDestroyed. If none qualify,
	/// the previous reference stays.
	/// </summary>
	private void updateWeaponVisualReference()
	{
		var weaponVisuals = GetComponentsInChildren<WeaponVisual>();
		for (int index = weaponVisuals.Length-1;  index > -1;  --index) {
			//Not sure why this happens, but apparently Destroy(gameObj) still leaves the gameObj around (inactive!) until the editor is reloaded?
			if (weaponVisuals[index].isDestroyed)
				continue;
			
			weaponVisual = weaponVisuals[index];
			break;
		}
	}

	private void updateVisual()
	{
		if (characterData == null)
			return;
		
		bool characterIsSelected = characterData.name == CharacterSelector.selectedCharacter;
		bool characterIsFeatured = FocusedCharacter.centermostCard != null  &&  FocusedCharacter.centermostCard.characterData.id == characterData.id;
		bool characterIsUnlocked = characterData.isUnlocked;

		// The top label shows on selected or centered cards. The bottom label shows on the
		// selected card ("SELECTED") or on a centered locked card. For example, a centered
		// unlocked card that is not selected shows only the top label.
		topLabel.label.enabled = characterIsSelected || characterIsFeatured;
		bottomLabel.label.enabled = characterIsSelected || (characterIsFeatured && !characterIsUnlocked);

		// Selection takes priority over the lock state, so the selected card is always drawn
		// unlocked and highlighted.
		if (characterIsSelected) {
			topLabel.setText( characterData.displayName.ToUpperInvariant() );
			topLabel.label.color = Color.white;
			
			backgroundPanel.color = colorPanelHighlight;
			bottomLabel.setText( "SELECTED" );
			
			weaponVisual.displayClearly();
			poseModel.materialLock.setUnlocked();
		}
		else if (characterIsUnlocked) {
			topLabel.setText( characterData.displayName.ToUpperInvariant() );
			topLabel.label.color = Color.white;
			
			backgroundPanel.color = colorPanelNeutral;
			
			weaponVisual.displayClearly();
			poseModel.materialLock.setUnlocked();
		}
		else {
			backgroundPanel.color = colorPanelNeutral;
			topLabel.label.color = Color.grey;
			
			weaponVisual.displayGreyed();
			
			// A group with no case leaves the top text, the bottom text and the material lock as
			// they were, although the card still turns grey.
			switch (characterData.characterGroup) {
				default:
				break;

				#region BUY ONLY
				case CharacterGroup.BuyOnly:
					topLabel.setText(characterData.displayName.ToUpperInvariant());
					poseModel.materialLock.setLocked();

					var unibillProduct = ValvorioUnibillStore.findMatchingProduct(characterData.id);
					// With no store product the bottom label is blanked instead of showing a
					// price.
					if (unibillProduct == null) {
						bottomLabel.setText(string.Empty);
					}
					else {
						bottomLabel.setText(unibillProduct.userDisplayablePrice);
					}
				break;
				#endregion
				#region MYSTERY
				case CharacterGroup.Mystery:
					topLabel.setText("???");
					poseModel.materialLock.setMystery();
					bottomLabel.setText("NOT AVAILABLE\nFROM PRIZE MACHINE");
				break;
				#endregion
				#region DEFAULT
				case CharacterGroup.Default:
					topLabel.setText(characterData.displayName.ToUpperInvariant());
					poseModel.materialLock.setLocked();

					var matchingProduct = ValvorioUnibillStore.findMatchingProduct(characterData.id);
					if (matchingProduct != null) {
						bottomLabel.setText(matchingProduct.userDisplayablePrice);
					}
					else {
						bottomLabel.setText(string.Empty);
					}
				break;
				#endregion
			}
		}
	}

	void OnDisable()
	{
		FocusedCharacter.centermostCardChangedEvent -= updateVisual;
		
		// scrollView may be unassigned or already destroyed when this runs during teardown.
		if (scrollView != null) {
			scrollView.onStoppedMoving -= onScrollViewStoppedMoving;
		}
	}

	void OnDestroy()
	{
		// The palette subscription survives OnDisable, so colors stay current while the card is
		// hidden.
		ThemeManager.paletteChangedEvent -= updatePalette;
	}

	/// <summary>
	/// CenterOn is delayed by one frame. With no centerer the coroutine ends without waiting.
	/// </summary>
	private IEnumerator centerOnNextFrame()
	{
		if (centerer != null) {
			yield return null;
			centerer.CenterOn( myTransform );
		}
	}

	private void onScrollViewStoppedMoving()
	{
		if (centerer.centeredObject == gameObject) {
			
		}
	}

	/// <summary>
	/// Selects the centered card's character by its model name. Does nothing when no card is
	/// centered.
	/// </summary>
	public static void selectFocusedCharacter()
	{
		if (FocusedCharacter.centermostCard == null)
			return;

		CharacterSelector.select(FocusedCharacter.centermostCard.poseModel.name);
	}

	/// <summary>
	/// The first click on a card centers it. A click on the already centered card acts as Play,
	/// except for Mystery characters, which get a note instead.
	/// </summary>
	public void UI_onFullClick()
	{
		if (FocusedCharacter.centermostCard == this) {
			#region Is already featured, so try to play -- or, if locked, try to pay for the full version!
			if (characterData == null)
				return;

			if (characterData.characterGroup == CharacterGroup.Mystery) {
				var runtimeNote = new ValvorioDialogNote("UI-Icon-Check");
				runtimeNote.show("MYSTERY CHARACTER", "This character can only be unlocked by playing the game.");
			}
			else {
				// The card only raises the event; what Play does depends on the current listener
				// in EventManager.
				EventManager.TriggerEvent(ValvorioEvent.Play);
			}
			#endregion
		}
		else {
			#region Is not already featured, so feature it and center it
			StartCoroutine(centerOnNextFrame());
			#endregion
		}
	}
}
