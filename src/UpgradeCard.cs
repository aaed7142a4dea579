/*
 * Presents one upgrade in the slide-card carousel, adopting a visual assigned after creation and
 * reading that upgrade's data from UpgradeManager. Awake initializes at once if a host and visual
 * are ready; otherwise it waits for the slide card's initialization event. A data change redraws
 * the level bar and price, then the centering-dependent parts.
 */
using UnityEngine;

/// <summary>
/// Upgrade card. Level, price and the coin icon refresh on data changes; label visibility and the
/// coin icon follow centering.
/// </summary>
public class UpgradeCard : MonoBehaviour {
	
	#region Properties
	
	[Header("On GameObject")]
	public Transform myTransform;
	[SerializeField] UISprite backgroundPanel;
	[SerializeField] Transform visualParent;
	[SerializeField] ValvorioLabel titleLabel;
	[SerializeField] ValvorioProgressBar levelBar;
	[SerializeField] ValvorioLabel costLabel;
	[SerializeField] Renderer costCoinRenderer;
	[SerializeField] SlideCard slideCard;

	[Header("Runtime setup properties")]
	public UpgradeVisual visual;
	public UpgradeClass data {
		get;
		private set;
	}

	#endregion

	#region Lifecycle
	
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
		visT.SetParent(visualParent, false);
		visT.localPosition = Vector3.zero;
		visT.localScale = Vector3.one;
		
		//Attain data
		data = UpgradeManager.getData(visual.powerup);
		// Unsubscribing first keeps repeated initialize calls from stacking handlers.
		data.changed -= updateCostLabelText;
		data.changed += updateCostLabelText;
		
		//Update title label and level bar
		titleLabel.setText(data.displayName);
		updateCostLabelText();
		
		//Sign events
		slideCard.initializationCompleteEvent -= initialize;
		slideCard.centeringUpdatedEvent -= updateVisual;
		slideCard.centeringUpdatedEvent += updateVisual;
		
		//First update
		updateVisual();
	}
	
	void updateCostLabelText () {
		// The level must be a valid index into the progress bar's definedSteps, since the bar
		// looks the step up directly.
		levelBar.step = data.getLevel();
		if (data.isMaxedOut()) {
			costLabel.setText("MAXIMUM");
		}
		else {
			costLabel.setText(data.getPrice().ToString());
		}
		updateVisual();
	}
	
	void updateVisual () {
		bool isCentermost = slideCard.isCentered;
		titleLabel.label.enabled = isCentermost;
		costLabel.label.enabled = isCentermost;
		
		// At max level the coin icon stays hidden even on the centered card, matching the MAXIMUM
		// text.
		bool isUpgradable = !data.isMaxedOut();

		costCoinRenderer.enabled = isCentermost && isUpgradable;
	}
	
	void OnEnable () {
		// Only the data handler is released on disable, so only it is restored here; the centering
		// subscription made in initialize stays in place.
		if (data == null) return;
		data.changed -= updateCostLabelText;
		data.changed += updateCostLabelText;

		updateVisual();
	}
	
	void OnDisable () {
		if (data != null) {
			data.changed -= updateCostLabelText;
		}
	}
	
	void OnDestroy () {
		if (data != null) {
			data.changed -= updateCostLabelText;
		}
	}
	
	#endregion
}
