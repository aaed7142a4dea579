/*
 * Displays one weapon in a scrolling selection strip driven by an external centerer. initialize
 * must run first: it wires the drag scroll view, reads the weapon data, parents the visual, and
 * subscribes to palette and centermost-card changes. updateVisual then colours the panel, shows
 * the labels, and greys out unowned weapons with their store price. Tapping the centered card
 * fires the Play event; tapping any other card centers it on the next frame.
 */
using UnityEngine;
using System.Collections;

public class WeaponCard : MonoBehaviour {
	
	#region Properties

	public WeaponID weaponID;

	[Header("On GameObject")]
	public Transform myTransform;
	[SerializeField] UISprite backgroundPanel;
	[SerializeField] Transform visualParent;
	[SerializeField] ValvorioLabel titleLabel;
	[SerializeField] ValvorioLabel costLabel;
	[SerializeField] UIDragScrollView dragScrollView;

	private UIScrollView scrollView;
	private UICenterOnChild centerer;
	private WeaponVisual visual;
	public WeaponData weaponData {
		get;
		private set;
	}

	#endregion

	#region Methods

	/// <summary>
	/// Called with this card's visual and the shared scroll view and centerer; the centerer is kept
	/// for later centering.
	/// </summary>
	public void initialize (WeaponVisual _weaponVisual, UIScrollView _scrollView, UICenterOnChild _centerer) {
		centerer = _centerer;
		
		scrollView = _scrollView;
		dragScrollView.scrollView = scrollView;
		scrollView.onStoppedMoving -= onScrollViewStoppedMoving;
		scrollView.onStoppedMoving += onScrollViewStoppedMoving;

		weaponID = _weaponVisual.weaponID;
		weaponData = WeaponManager.getData(weaponID);
		titleLabel.setText(weaponData.displayName.ToUpperInvariant());

		visual = _weaponVisual;
		visual.transform.SetParent(visualParent, false);
		visual.transform.localPosition = Vector3.zero;
		visual.transform.localScale = Vector3.one;

		ThemeManager.paletteChangedEvent -= updatePalette;
		ThemeManager.paletteChangedEvent += updatePalette;
		updatePalette(ThemeManager.currentPalette);
		WeaponSelectUI.centermostCardChangedEvent -= updateVisual;
		WeaponSelectUI.centermostCardChangedEvent += updateVisual;
		updateVisual();

		// StartCoroutine needs an active GameObject, hence the check; the selected weapon is
		// centered one frame later.
		if (gameObject.activeInHierarchy) { //just in case
			if (weaponID == WeaponManager.selectedWeapon) {
				StartCoroutine (centerOnNextFrame());
			}
		}
	}

	Color colorPanelHighlight;
	Color colorPanelNeutral;
	void updatePalette (ColorPalette _palette) {
		colorPanelHighlight = _palette.panelHighlight;
		colorPanelNeutral = _palette.panel;
		updateVisual();
	}
	
	void OnEnable () {
		// Before initialize there is no data, so nothing is wired yet.
		if (weaponData == null) return;
		
		ThemeManager.paletteChangedEvent -= updatePalette;
		ThemeManager.paletteChangedEvent += updatePalette;
		WeaponSelectUI.centermostCardChangedEvent -= updateVisual;
		WeaponSelectUI.centermostCardChangedEvent += updateVisual;
		if (scrollView != null) {
			scrollView.onStoppedMoving -= onScrollViewStoppedMoving;
			scrollView.onStoppedMoving += onScrollViewStoppedMoving;
		}

		updateVisual();

		if (weaponID == WeaponManager.selectedWeapon) {
			StartCoroutine (centerOnNextFrame());
		}
	}

	void updateVisual () {
		bool isSelectedWeapon = weaponData.weaponID == WeaponManager.selectedWeapon;
		// A null centermost card means no card counts as centered yet.
		bool isCentermostCard = WeaponSelectUI.centermostCard != null && WeaponSelectUI.centermostCard.weaponID == weaponID;
		bool isOwned = weaponData.isOwned;

		//Just titles
		titleLabel.label.enabled = isSelectedWeapon || isCentermostCard;
		// The cost shows for the selected weapon, or for a centered weapon that is not owned. For
		// example, an owned but unselected weapon in the center shows its title and no cost.
		costLabel.label.enabled = isSelectedWeapon || (isCentermostCard && !isOwned);

		// Selection wins over ownership; an owned card leaves its cost text unchanged, since that
		// label is hidden for it.
		if (isSelectedWeapon) {
			titleLabel.label.color = Color.white;
			backgroundPanel.color = colorPanelHighlight;
			costLabel.setText("SELECTED");
			visual.displayClearly ();
		}
		else if (isOwned) {
			titleLabel.label.color = Color.white;
			backgroundPanel.color = colorPanelNeutral;
			visual.displayClearly ();
		}
		else {
			titleLabel.label.color = Color.grey;
			backgroundPanel.color = colorPanelNeutral;
			visual.displayGreyed ();

			ValvorioProduct product = ValvorioUnibillStore.findMatchingProduct(weaponData.weaponID);
			// With no matching store product, the cost label is blanked instead of showing a
			// price.
			if (product == null) {
				costLabel.setText(string.Empty);
			}
			else {
				costLabel.setText(product.userDisplayablePrice);
			}
		}
	}
	
	void OnDisable () {
		ThemeManager.paletteChangedEvent -= updatePalette;
		WeaponSelectUI.centermostCardChangedEvent -= updateVisual;
		if (scrollView != null) {
			scrollView.onStoppedMoving -= onScrollViewStoppedMoving;
		}
	}
	
	void OnDestroy () {
		ThemeManager.paletteChangedEvent -= updatePalette;
		WeaponSelectUI.centermostCardChangedEvent -= updateVisual;
		if (scrollView != null) {
			scrollView.onStoppedMoving -= onScrollViewStoppedMoving;
		}
	}
	
	IEnumerator centerOnNextFrame () {
		yield return null;
		centerer.CenterOn(myTransform);
	}
	
	void onScrollViewStoppedMoving () {
		if (centerer.centeredObject == gameObject) {

		}
	}

	public void UI_onFullClick () {
		// Tapping the centermost card starts play; on any other card the tap only brings it to the
		// center.
		if (WeaponSelectUI.centermostCard == this) {
			EventManager.TriggerEvent(ValvorioEvent.Play);
		}
		else {
			StartCoroutine (centerOnNextFrame());
		}
	}
	
	#endregion
}
