/*
 * Shows a card's title label only while that card is centered. If the card has no host yet, setup
 * waits for the card's initialization event, then unsubscribes from it and follows centering
 * changes.
 */
using UnityEngine;

public class SlideCardTest : MonoBehaviour
{
    [SerializeField]private UISprite backgroundPanel;
    [SerializeField]private ValvorioLabel titleLabel;

    public SlideCard slideCard;
    
    [Header("Run-time setup members")]

    private Color colorPanelHighlight;
    private Color colorPanelNeutral;
    
    private void Awake()
    {
    	// SlideCardHost sets cardHost just before initializing the card, so a non-null host means
    	// setup can run now.
    	if(slideCard.cardHost != null)
    	{
    		initialize();
    	}
    	else
    	{
	        slideCard.initializationCompleteEvent -= initialize;
	    	slideCard.initializationCompleteEvent += initialize;
	    }
	    updateVisual();
    }
    
	[ContextMenu("Init")]
    public void initialize()
    {
    	slideCard.initializationCompleteEvent -= initialize;
        slideCard.centeringUpdatedEvent -= updateVisual;
        slideCard.centeringUpdatedEvent += updateVisual;
        updateVisual();
    }
	
	private void updateVisual()
	{
	    titleLabel.label.enabled = slideCard.isCentered;
	}
}
