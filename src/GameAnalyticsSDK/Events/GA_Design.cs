/*
 * Sends design events to GA_Wrapper, with or without a float value.
 */
using UnityEngine;
using GameAnalyticsSDK.Wrapper;

namespace GameAnalyticsSDK.Events
{
	public static class GA_Design
	{
		public static void NewEvent(string eventName, float eventValue)
		{
			CreateNewEvent(eventName, eventValue);
		}
		
		public static void NewEvent(string eventName)
		{
			CreateNewEvent(eventName);
		}
		
		/// <summary>
		/// A null value selects the name-only wrapper call, so an explicit 0 is still sent as a
		/// value.
		/// </summary>
		private static void CreateNewEvent(string eventName, float? eventValue = null)
		{
			if (eventValue.HasValue)
			{
				GA_Wrapper.AddDesignEvent(eventName, eventValue.Value);
			}
			else
			{
				GA_Wrapper.AddDesignEvent(eventName);
			}
		}
	}
}
