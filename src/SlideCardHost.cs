/*
 * Tracks which child SlideCard lies nearest horizontal world x zero and keeps each card's
 * isCentered flag in step. initialize gathers the cards, links each one to this host and starts a
 * polling coroutine if the object is active; OnEnable restarts the coroutine and OnDisable stops
 * all coroutines. Each poll picks the card with the smallest absolute x and, on a change, clears
 * the old card, marks the new one and raises centermostCardChangedEvent.
 */
using UnityEngine;
using System.Collections;
using System;

public class SlideCardHost : MonoBehaviour
{
	public event Action centermostCardChangedEvent;

    [SerializeField]public UIScrollView scrollView;
    [SerializeField]public UICenterOnChild centerer;

    
    [Header("Run-time setup members")]
    public Transform[] cardTransforms;
    public SlideCard[] cards;
    public int maxIndex;
    public int centermostIndexIterated;
    public SlideCard centermostCard {get;private set;}
        
    public void forcedUpdateCenterMostCardEvent()
    {
        if (centermostCardChangedEvent != null)
        {
            centermostCardChangedEvent();
        }
    }

    [ContextMenu("Init")]
    public void initialize()
    {
        cards = GetComponentsInChildren<SlideCard>();
    	// With no cards, maxIndex is -1 and the array is empty, so the poll skips its search.
    	maxIndex = cards.Length - 1;
    	centermostIndexIterated = 0;
    	centermostCard = null;
    	cardTransforms = new Transform[maxIndex + 1];
		for(int i=0; i <= maxIndex; ++i)
		{
			cardTransforms[i] = cards[i].cachedTransform;
			cards[i].cardHost = this;
			cards[i].isCentered = false;
			cards[i].initialize();
		}
		if (this.gameObject.activeInHierarchy) 
		{
			StartCoroutine (checkClosestToCenter ());
		}
    }
    
    private void OnEnable()
    {
    	// Before initialize has run the array is null, so no poll starts.
    	if(cardTransforms != null && cardTransforms.Length > 0)
    	{
        	StartCoroutine(checkClosestToCenter());
    	}
    }
    
    private void OnDisable()
    {
        StopAllCoroutines();
    }
    
    private IEnumerator checkClosestToCenter()
    {
    	while(true)
    	{
    	    if(maxIndex > -1)
    	    {
    	    	// The search starts from the last centermost card and switches only on a strictly
    	    	// smaller distance, so the old card wins ties.
    	    	float currentDistanceToCenter = Mathf.Abs(cardTransforms[centermostIndexIterated].position.x);
		    	for(int i=maxIndex; i > -1; --i)
		    	{
		    		
		            if(Mathf.Abs(cardTransforms[i].position.x) < currentDistanceToCenter)
		            {
		                centermostIndexIterated = i;
		                currentDistanceToCenter = Mathf.Abs(cardTransforms[i].position.x);
		            }
		    	}
		    	
		    	if(cards[centermostIndexIterated] != centermostCard)
		    	{
		    	    if(centermostCard != null)
		    	    {
	                   	centermostCard.isCentered = false;
					}
					centermostCard = cards[centermostIndexIterated];
		            centermostCard.isCentered = true;
		            
	                if(centermostCardChangedEvent != null)
	                {
	                    centermostCardChangedEvent();
	                }
		    	}
    	    }

    		yield return ValvorioYielders.waitSecondsMini;
    	}
    }
}
