/*
 * Keeps a coin doubler card's cost label and background colour in step with three inputs: whether
 * the card is centred, whether the doubler is enabled, and the current theme palette. Awake wires
 * the card up at once if the slide card already has a host. Otherwise it waits for the slide
 * card's initialization-complete event. initialize subscribes to palette, centering and
 * doubler-state events and draws once. OnDestroy removes every one of those subscriptions.
 */
using UnityEngine;

/// <summary>
/// Card responsible for displaying the coin doubler upgrade.
/// </summary>
public class CoinDoublerCard : MonoBehaviour 
{
	#region Inspector variables

	[SerializeField] private SlideCard slideCard;
	[SerializeField] private UISprite backgroundPanel;
	[SerializeField] private ValvorioLabel costLabel;

	#endregion

	#region Private variables

	private Color colorPanelHighlight;
	private Color colorPanelNeutral;

	#endregion

	#region Mono Behaviour Methods

	void Awake()
	{
		if(slideCard.cardHost != null)
		{
			initialize();
		}
		else
		{
			// Removing before adding keeps exactly one subscription even if Awake or initialize
			// runs more than once.
			slideCard.initializationCompleteEvent -= initialize;
			slideCard.initializationCompleteEvent += initialize;
		}
	}

	[ContextMenu("Initialize")]
	public void initialize()
	{
		slideCard.initializationCompleteEvent -= initialize;
		ThemeManager.paletteChangedEvent -= updatePalette;
		ThemeManager.paletteChangedEvent += updatePalette;
		// The palette is stored before the first updateVisual, so that first draw uses theme
		// colours rather than default ones.
		updatePalette(ThemeManager.currentPalette);
		slideCard.centeringUpdatedEvent -= updateVisual;
		slideCard.centeringUpdatedEvent += updateVisual;
		
		CoinDoubler.doublerStateChangedEvent -= updateVisual;
		CoinDoubler.doublerStateChangedEvent += updateVisual;

		updateVisual();
	}

	#endregion

	#region Private methods

	private void updateVisual()
	{
		bool isCentered = slideCard.isCentered;
		bool isActive = CoinDoubler.isEnabled;

		// The text below is still refreshed while the label is hidden, so it is current as soon as
		// the card becomes centred.
		costLabel.enabled = isCentered;
		
		if(isActive)
		{
			costLabel.setText("ACTIVE");
		}
		else
		{
			ValvorioProduct coinDoublerProduct = ValvorioUnibillStore.findCoinDoublerProduct();
			
			// With no store product found, the label is left blank rather than showing a stale
			// price.
			if(coinDoublerProduct == null)
			{
				costLabel.setText(string.Empty);
			}
			else
			{
				costLabel.setText(coinDoublerProduct.userDisplayablePrice);
			}
		}

		if(isCentered)
		{
			backgroundPanel.color = colorPanelHighlight;
		}
		else
		{
			backgroundPanel.color = colorPanelNeutral;
		}
	}

	private void updatePalette(ColorPalette _palette)
	{
		colorPanelHighlight = _palette.panelHighlight;
		// This only stores colours; the panel picks them up on the next updateVisual, from a
		// centering or doubler-state change.
		colorPanelNeutral = _palette.panel;
	}

	void OnDestroy()
	{
		// Unity's null check also covers a slide card that has already been destroyed.
		if(slideCard != null)
		{
			slideCard.initializationCompleteEvent -= initialize;
			slideCard.centeringUpdatedEvent -= updateVisual;
		}

		ThemeManager.paletteChangedEvent -= updatePalette;
		CoinDoubler.doublerStateChangedEvent -= updateVisual;
	}
	
	#endregion
}
