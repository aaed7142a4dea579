/*
 * An editor Reset hook wires the press event of the first child UIEventTrigger to UI_OnInput,
 * adding it only once, so a press opens the assigned stripe logic.
 */
using UnityEngine;

public class StripeButton : MonoBehaviour {

	public PostGameStripe.Stripe logic;
	public ValvorioLabel dynamicLabel;  
	
	void Reset () {
		UIEventTrigger trigger = GameObjectExtensions.GetComponentsInChildrenFirstSingleFound<UIEventTrigger>(this, true);
		EventDelegate methodDelegate = new EventDelegate(UI_OnInput);
		if (!trigger.onPress.Contains(methodDelegate)) {
			trigger.onPress.Add(methodDelegate);
		}
		NGUITools.SetDirty(trigger);
	}

	public void UI_OnInput () {
		logic.open();
	}

}
