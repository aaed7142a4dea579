/*
 * Sends a resource flow event (flow type, currency, amount, item type and id) directly to
 * GA_Wrapper.
 */
using UnityEngine;
using GameAnalyticsSDK.Wrapper;

namespace GameAnalyticsSDK.Events
{
	public static class GA_Resource
	{
		public static void NewEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
		{
			GA_Wrapper.AddResourceEvent(flowType, currency, amount, itemType, itemId);
		}
	}
}
