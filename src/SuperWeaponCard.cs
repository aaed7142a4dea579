/*
 * Displays one super weapon in a slide-card carousel. It adopts a visual assigned at runtime,
 * looks up that weapon's data, and redraws labels, panel colour, level bar and greyed or clear
 * rendering whenever the data, palette, selected super or centering changes. Initialization runs
 * in Awake if the slide card already has a host and a visual; otherwise it waits for the slide
 * card's initialization event. OnEnable and OnDisable restore and release the handlers, and
 * OnEnable recenters on the selected weapon.
 */
using UnityEngine;

public class SuperWeaponCard : MonoBehaviour {
	
	#region Properties

	[Header("On GameObject")]
	public Transform myTransform;
	[SerializeField] UISprite backgroundPanel;
	[SerializeField] Transform visualParent;
	[SerializeField] ValvorioLabel titleLabel;
	[SerializeField] ValvorioProgressBar levelBar;
	[SerializeField] ValvorioLabel costLabel;
	[SerializeField] Renderer costVisualRenderer;
	[SerializeField] SlideCard slideCard;

	[Header("Runtime setup properties")]
	public SuperWeaponVisual visual;

	public SuperWeaponData data {
		get;
		private set;
	}

	#endregion


	#region Lifecycle

	/// <summary>
	/// A card created by SuperWeaponSelectUI gets its visual only after AddChild returns, so on
	/// that path initialize waits for the slide card's event.
	/// </summary>
	void Awake () {
		if (slideCard.cardHost != null && visual != null) {
			initialize();
		}
		else {
			slideCard.initializationCompleteEvent -= initialize;
			slideCard.initializationCompleteEvent += initialize;
		}
	}

	#endregion


	#region Methods
	
	public void initialize () {
		Transform visT = visual.transform;
		// Passing false skips keeping the world pose, so the zeroed position and unit scale below
		// place the visual at the parent's origin.
		visT.SetParent(visualParent, false);
		visT.localPosition = Vector3.zero;
		visT.localScale = Vector3.one;

		//Attain data
		data = SuperWeaponManager.getData(visual.weaponId);
		data.dataChangedEvent -= updateVisual;
		data.dataChangedEvent += updateVisual;

		//Update title label
		titleLabel.setText(data.displayName);

		//Sign events
		slideCard.initializationCompleteEvent -= initialize;
		ThemeManager.paletteChangedEvent -= updatePalette;
		ThemeManager.paletteChangedEvent += updatePalette;

		//First update
		updatePalette(ThemeManager.currentPalette);
		SuperWeaponManager.selectedSuperChangedEvent -= updateVisual;
		SuperWeaponManager.selectedSuperChangedEvent += updateVisual;
		slideCard.centeringUpdatedEvent -= updateVisual;
		slideCard.centeringUpdatedEvent += updateVisual;

		// A level of 0 means the weapon is not unlocked yet; updateVisual repeats this branch
		// while the card is centered.
		bool isLocked = data.currentLevel == 0;
		if (isLocked) {
			costLabel.setText("UNLOCK "+data.getNextCost());
			visual.displayGreyed();
		}
		else {
			costLabel.setText("   TAP TO SELECT");
			visual.displayClearly();
		}

		updateVisual();

		// StartCoroutine-style centering needs an active object, and only the currently selected
		// weapon is centered.
		if (gameObject.activeInHierarchy) { //just in case
			if (data.weaponID == SuperWeaponManager.selectedSuper) {
				slideCard.centerOn ();
			}
		}
	}

	Color colorPanelHighlight;
	Color colorPanelNeutral;
	/// <summary>
	/// Caches both panel colours so updateVisual can switch between them without reading the
	/// palette each time.
	/// </summary>
	void updatePalette (ColorPalette _palette) {
		colorPanelHighlight = _palette.panelHighlight;
		colorPanelNeutral = _palette.panel;
		updateVisual();
	}

	void updateVisual () {
		bool isCentermost = slideCard.isCentered;
		// Title and cost labels show only on the centered card.
		titleLabel.label.enabled = isCentermost;
		costLabel.label.enabled = isCentermost;
		levelBar.step = data.currentLevel;

		bool isSelectedSuper = SuperWeaponManager.selectedSuper == visual.weaponId;
		bool isLocked = data.currentLevel == 0;

		backgroundPanel.color = isSelectedSuper ? colorPanelHighlight : colorPanelNeutral;
		if (isCentermost) {
			bool isUpgradable = data.currentLevel < data.maxLevel;
			// The cost visual shows for the selected weapon while it can still be upgraded, or for
			// any locked weapon; for example, level 0 shows it whether or not the weapon is
			// selected.
			costVisualRenderer.enabled = (isSelectedSuper && isUpgradable) || data.currentLevel == 0;
			// Selection is checked before lock state, so a selected weapon at level 0 shows
			// "UPGRADE" with the next cost and is drawn clearly.
			if (isSelectedSuper) {
				visual.displayClearly();
				if (isUpgradable) {
					costLabel.setText("UPGRADE "+data.getNextCost());
				}
				else {
					costLabel.setText("   MAXIMUM");
				}
			}
			else if (isLocked) {
				costLabel.setText("UNLOCK "+data.getNextCost());
				visual.displayGreyed();
			}
			else {
				costLabel.setText("   TAP TO SELECT");
				visual.displayClearly();
			}
		}
		else {
			costVisualRenderer.enabled = false;
		}
	}

	void OnEnable () {
		// Before initialize has run there is no data to subscribe to; initialize makes the first
		// subscriptions itself.
		if (data == null) return;
		data.dataChangedEvent -= updateVisual;
		data.dataChangedEvent += updateVisual;

		ThemeManager.paletteChangedEvent -= updatePalette;
		ThemeManager.paletteChangedEvent += updatePalette;

		SuperWeaponManager.selectedSuperChangedEvent -= updateVisual;
		SuperWeaponManager.selectedSuperChangedEvent += updateVisual;
		slideCard.centeringUpdatedEvent -= updateVisual;
		slideCard.centeringUpdatedEvent += updateVisual;

		updateVisual();

		if (data.weaponID == SuperWeaponManager.selectedSuper) {
			slideCard.centerOn();
		}
	}

	/// <summary>
	/// The null checks let this run even if initialize never ran.
	/// </summary>
	void OnDisable () {
		if (data != null) {
			data.dataChangedEvent -= updateVisual;
		}
		if (slideCard != null) {
			slideCard.centeringUpdatedEvent -= updateVisual;
		}
		SuperWeaponManager.selectedSuperChangedEvent -= updateVisual;
		ThemeManager.paletteChangedEvent -= updatePalette;
	}
	
	void OnDestroy () {
		if (data != null) {
			data.dataChangedEvent -= updateVisual;
		}
		if (slideCard != null) {
			slideCard.centeringUpdatedEvent -= updateVisual;
		}
		SuperWeaponManager.selectedSuperChangedEvent -= updateVisual;
		ThemeManager.paletteChangedEvent -= updatePalette;
	}

	#endregion
}
