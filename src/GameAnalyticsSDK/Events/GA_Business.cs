/*
 * Static front for business events that forwards each call to GA_Wrapper.
 */
using UnityEngine;
using GameAnalyticsSDK.Wrapper;

namespace GameAnalyticsSDK.Events
{
	public static class GA_Business
	{
		public static void NewEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
		{
			// Google Play purchases use the receipt variant, with the store fixed as "google_play"
			// and the signature passed on.
			GA_Wrapper.AddBusinessEventWithReceipt(currency, amount, itemType, itemId, cartType, receipt, "google_play", signature);
		}
		public static void NewEvent(string currency, int amount, string itemType, string itemId, string cartType)
		{
			GA_Wrapper.AddBusinessEvent(currency, amount, itemType, itemId, cartType);
		}
	}
}
