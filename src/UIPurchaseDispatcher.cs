/*
 * Turns UI input into a static purchase request: UI_onInput raises requestPurchaseEvent with the
 * product assigned in the Inspector, and nothing happens when no handler is subscribed.
 */
using UnityEngine;

public class UIPurchaseDispatcher : MonoBehaviour
{
    public static event System.Action<ValvorioProduct> requestPurchaseEvent;
	
	public ValvorioProduct product;
	
	
	public void UI_onInput()
	{
		requestPurchase(product);
	}
	
	
	public static void requestPurchase(ValvorioProduct _product)
	{
		if(requestPurchaseEvent != null)
		{
			requestPurchaseEvent(_product);
		}
	}
}
