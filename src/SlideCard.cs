/*
 * One card in a scrolling set run by a SlideCardHost. The host assigns itself and calls
 * initialize, which points the card's drag area at the host's scroll view and raises
 * initializationCompleteEvent. The host also drives isCentered, which raises centeringUpdatedEvent
 * only when the value changes. A click starts play when this card is centermost and otherwise
 * centers it one frame later.
 */
using UnityEngine;
using System.Collections;
using System;

public class SlideCard : MonoBehaviour
{
    public Transform cachedTransform;
    [SerializeField]private UIDragScrollView scrollViewDragger;

    [Header("Run-time setup members")]
    public SlideCardHost cardHost;
    private bool m_isCentered;

    public event Action initializationCompleteEvent;
    public event Action centeringUpdatedEvent;
	
	public bool isCentered
	{
		get
		{
			return m_isCentered;
		}
		set
		{
			if(m_isCentered != value)
			{
				m_isCentered = value;
				if(centeringUpdatedEvent != null)
				{
					centeringUpdatedEvent();
				}
			}
		}
	}
	
	[ContextMenu("Init")]
	public void initialize()
	{
		cardHost.scrollView.onStoppedMoving -= onScrollViewStoppedMoving;
		cardHost.scrollView.onStoppedMoving += onScrollViewStoppedMoving;
		scrollViewDragger.scrollView = cardHost.scrollView;
		if(initializationCompleteEvent != null)
		{
			initializationCompleteEvent();
		}
    }
    
    public void centerOn()
    {
        StartCoroutine(centerOnNextFrame());
    }
    
    private void onScrollViewStoppedMoving()
    {
        if(cardHost.centerer.centeredObject == gameObject)
        {

        }
    }
    
    private IEnumerator centerOnNextFrame()
    {
        // Yielding null moves the CenterOn call to the next frame.
        yield return null;
    	cardHost.centerer.CenterOn(cachedTransform);
    }
    
    public void UI_onFullClick()
    {
        if(cardHost.centermostCard == this)
        {
			EventManager.TriggerEvent(ValvorioEvent.Play);
        }
        else
        {
            StartCoroutine(centerOnNextFrame());
        }
    }
}
