using System;
using System.Collections;
using UnityEngine;

public class DateTimer : MonoBehaviour
{
	public const int MINUTE_OR_HOUR_DISPLAY_TRESHOLD_MINUTES = 60;
	public const int REMAINING_TIME_ERROR_VALUE = -1;
	public DateTime triggerDateTime;
	private TimeSpan timespan;
	private Coroutine coroutine;
	public bool isLooping = false;

	public event Action elapsedEvent;
	public Action OnElapsedDelegate;

	private DateTimerContainer container;

	/// <summary>
	/// The container is loaded once per timer. An already elapsed trigger raises elapsedEvent at
	/// once instead of starting the check.
	/// </summary>
	public void load( string _fileName )
	{
		if( container == null )
		{
			container = DataContainer.create<DateTimerContainer>( _fileName );
		}

		triggerDateTime = container.triggerTime;

		if( isElapsed )
		{
			if( elapsedEvent != null )
			{ elapsedEvent(); }
		}
		else
		{
			DateTime currentTime = DateTime.UtcNow;
			setTimer( triggerDateTime - currentTime );
		}
	}

	public void save()
	{
		container.triggerTime = triggerDateTime;
		container.save();
	}

	// Keeping track of activeness is efficient and fast, but more error prone as it relies on setting it manually in every case.
	public bool isRunning { get { return !isElapsed && coroutine != null; } }

	public int minutesRemaining
	{
		get
		{
			if( !isRunning )
			{ return REMAINING_TIME_ERROR_VALUE; }

            var span = triggerDateTime - DateTime.UtcNow;
            // Truncates, then adds one. For example, 90 seconds left gives 2, and exactly 2
            // minutes gives 3.
            int minutes = 1 + (int)span.TotalMinutes;
            return minutes;
		}
	}

	public int hoursRemaining
	{
		get
		{
			if( !isRunning )
			{ return REMAINING_TIME_ERROR_VALUE; }

            var span = triggerDateTime - DateTime.UtcNow;
            int hours = 1 + (int)span.TotalHours;
            return hours;
		}
	}

	// Checking the time difference each time is not efficient, but always accurate.
	public bool isElapsed
	{
		get
		{
			// Once set, the container flag stays true until checkIfElapsed clears it, so only
			// moving the trigger later does not restart the timer.
			if( container.isElapsed )
			{ return true; }

			if( DateTime.UtcNow >= triggerDateTime )
			{
				container.isElapsed = true;
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Static method to be called instead of having multiple same script in the Scene.
	/// 
	/// Do not use static instance to do stuff (tho you could), this method will create temporary GameObject,
	/// use all these in instance-variable. After this method is done, the GameObject and its components are still stored in the memory.
	/// </summary>
	public static DateTimer create()
	{
		GameObject tempGO = new GameObject( "DateTimer" );
		DateTimer timer = tempGO.AddComponent<DateTimer>();

		return timer;
	}

	/// <summary>
	/// Manual method which should not be used. It is to be used for first-time updating triggertime value when app is opened.
	/// </summary>
	public void setTimer( TimeSpan _timespan, Action _onElapsedDelegate = null )
	{
		// The trigger is an absolute UTC time, so it survives save and reload. A negative span
		// finishes on the first check.
		triggerDateTime = DateTime.UtcNow + _timespan;
		timespan = _timespan;
		OnElapsedDelegate = _onElapsedDelegate;

		coroutine = StartCoroutine( checkIfElapsed() );
	}

	/// <summary>
	/// Checks if DateTime has been elapsed, if it did, stops the process and unityevent can be invoked.
	/// </summary>
	private IEnumerator checkIfElapsed()
	{
		container.isElapsed = false;

		while( !isElapsed )
		{
			// Polls on a shared yield instruction instead of every frame, so elapsing is noticed
			// only at the next poll.
			yield return ValvorioYielders.waitSecondsFive;
		}

		finish();
	}

	public void finish()
	{
		container.isElapsed = true;

		if( elapsedEvent != null )
		{ elapsedEvent(); }

		if( OnElapsedDelegate != null )
		{ OnElapsedDelegate(); }

		// Looping restarts from the moment of finishing with the last span, so any polling delay
		// adds up each cycle.
		if( isLooping )
		{
			triggerDateTime = DateTime.UtcNow + timespan;
			coroutine = StartCoroutine( checkIfElapsed() );
		}
		else
		{
			coroutine = null;
		}
	}
}
