/*
 * Turns Unity's focus and pause callbacks into one suspending event and one resuming event.
 * appIsActive lets each transition fire only once, so losing focus and then pausing raises
 * suspendingAppEvent a single time.
 */
using System;
using UnityEngine;

public class AppSuspension : MonoBehaviour
{
	public static event Action suspendingAppEvent;
	public static event Action resumingAppEvent;
	private bool appIsActive = true;

	void OnApplicationFocus( bool _hasFocus )
	{
		if( _hasFocus )
		{
			backInApp();
		}
		else
		{
			leavingApp();
		}
	}

	void OnApplicationPause( bool _paused )
	{
		if( _paused )
		{
			leavingApp();
		}
		else
		{
			backInApp();
		}
	}

	private void leavingApp()
	{
		if( !appIsActive ) { return; }
		appIsActive = false;
		if( suspendingAppEvent != null )
		{ suspendingAppEvent(); }
	}

	private void backInApp()
	{
		if( appIsActive ) { return; }
		appIsActive = true;
		if( resumingAppEvent != null )
		{ resumingAppEvent(); }
	}
}
