using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackStack : MonoBehaviour
{
	private const float TAP_COOLDOWN = 0.5f;

	/// <summary>
	/// onPresEvent for general use:
	/// when pagestack needs to close some stuff
	/// when listeners needs to save game, etc
	/// </summary>
	public static event Action onPressEvent;
	public static event Action outOfCallbacksEvent;
	private static BackStack myInstance = null;

	private static Stack<Action> callbackStack;
	private float cooldownRemaining;

	/// <summary>
	/// Needs an awake instance first, since the stack is made in Awake and dropped when that
	/// instance is destroyed.
	/// </summary>
	public static void addCallback( Action _callback )
	{
		if( _callback == null )
		{ return; }
		callbackStack.Push( _callback );
	}

	public static void cancelCurrentCallback()
	{
		if( callbackStack == null || callbackStack.Count < 1 )
		{ return; }
		callbackStack.Pop();
	}

	public static void clearAllCallbacks()
	{
		callbackStack.Clear();
	}

	private void Awake()
	{
		// Can`t find a way to use BackStack as both Singleton and UnitytObject component often, so it been implemented to keep these two separate. 
		if( myInstance == null )
		{ myInstance = this; }

		if( callbackStack == null )
		{ callbackStack = new Stack<System.Action>( 3 ); }
	}

	private void OnDestroy()
	{
		// Another instance going leaves the shared stack to the instance that set it up.
		if( myInstance != this )
		{ return; }
		myInstance = null;
		callbackStack = null;
	}

	private void Update()
	{
		// The component disables itself until the cooldown ends, so presses within half a second
		// are ignored. The top callback is only peeked and stays until cancelCurrentCallback pops
		// it.
		if( Input.GetKeyDown( KeyCode.Escape ) )
		{
			enabled = false;

			if( onPressEvent != null )
			{ onPressEvent(); }

			if( callbackStack != null && callbackStack.Count > 0 )
			{
				Action callback = callbackStack.Peek();
				if( callback != null )
				{
					callback();
				}
			}
			else
			{
				// With no callbacks left, the press falls through to the global Back event.
				EventManager.TriggerEvent( ValvorioEvent.Back );
				if( outOfCallbacksEvent != null )
				{ outOfCallbacksEvent(); }
			}

			StartCoroutine( cooldownWait( TAP_COOLDOWN ) );
		}
	}

	public static void activateForcedCooldown()
	{
		if( myInstance == null )
		{ return; }
		myInstance.forceCooldown();
	}

	private void forceCooldown()
	{
		enabled = false;
		StartCoroutine( cooldownWait( TAP_COOLDOWN ) );
	}

	/// <summary>
	/// Unscaled time lets the cooldown end even while the time scale is zero.
	/// </summary>
	private IEnumerator cooldownWait( float _delay )
	{
		cooldownRemaining = _delay;

		while( cooldownRemaining > 0 )
		{
			cooldownRemaining -= Time.unscaledDeltaTime;
			yield return null;
		}

		enabled = true;
	}
}
