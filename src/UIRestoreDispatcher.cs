/*
 * UI_onInput raises the static requestRestorePurchasesEvent, and does nothing when no handler is
 * subscribed.
 */
using Unibill.Impl;
using UnityEngine;

public class UIRestoreDispatcher : MonoBehaviour
{
    public static event System.Action requestRestorePurchasesEvent;
	
	public void UI_onInput()
	{
		if(requestRestorePurchasesEvent != null)
		{
			requestRestorePurchasesEvent();
		}
	}
}
