/*
 * Shows the time left on the player's free gift timer, rewritten every five seconds. The timer is
 * fetched from the active player data on the first enable and kept afterwards. Each enable starts
 * the update coroutine, and disable or destroy stops it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Label class responsible for showing the amount of time remaining for the
/// player to wait for the next reward.
/// </summary>
public class FreeGiftTimerWaitLabel : MonoBehaviour 
{
	#region Inspector variables

	[SerializeField] private ValvorioLabel label;

	#endregion

	#region Private variables

	private DateTimer giftTimer;
	private Coroutine coroutine;
	
	#endregion

	#region Mono Behaviour Methods

	void Reset()
	{
		label = GetComponentInChildren<ValvorioLabel>(true);
	}

	void OnEnable()
	{
		if(giftTimer == null)
		{
			giftTimer = PlayerGameData.activeInstance.freeGiftTimer;
		}
		
		coroutine = StartCoroutine(updateCoroutine());
	}

	void OnDisable()
	{
		if(coroutine != null)
		{
			StopCoroutine(coroutine);
			coroutine = null;
		}
	}

	void OnDestroy()
	{
		if(coroutine != null)
		{
			StopCoroutine(coroutine);
			coroutine = null;
		}
	}

	#endregion

	#region Private methods

	private IEnumerator updateCoroutine()
	{
		while(true)
		{
			// At or above the threshold the wait is shown in hours; below it, in minutes.
			if(giftTimer.minutesRemaining >= DateTimer.MINUTE_OR_HOUR_DISPLAY_TRESHOLD_MINUTES)
			{
				int hours = giftTimer.hoursRemaining;

				// The count goes to the helper along with both wordings, so it can pick the one
				// matching the number.
				label.setText(StringTools.selectStringBasedOnCount(hours,
				                                               hours + " HOUR UNTIL FREE GIFT",
				                                               hours + " HOURS UNTIL FREE GIFT"));
			}
			else
			{
				int minutes = giftTimer.minutesRemaining;

				label.setText(StringTools.selectStringBasedOnCount(minutes,
				                                               minutes + " MINUTE UNTIL FREE GIFT",
				                                               minutes + " MINUTES UNTIL FREE GIFT"));
			}

			// The text can lag the timer by up to five seconds.
			yield return ValvorioYielders.waitSecondsFive;
		}
	}

	#endregion
}
