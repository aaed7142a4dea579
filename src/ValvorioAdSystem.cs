/*
 * Chooses among its ad providers in round-robin order, starting each search at lookupStartIndex,
 * and mutes sound and music while an ad is open. AdProvider's shared opened and closed events
 * drive adShown and adHidden, which save and restore the mute settings. A change to a different
 * game state also counts as closing. initialize is compiled in only when VALVORIO_USE_ADS is
 * defined.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ValvorioAdSystem : MonoBehaviour
{
	private static List<AdProvider> providers = null;
	private static int lookupStartIndex;
	private static bool sfxMutedOriginal;
	private static bool musicMutedOriginal;
	private static GameState adShownInState;

	public static bool isAdCurrentlyShown{ get; private set; }
	public static event Action noAdFoundTimeoutEvent;

	[System.Diagnostics.Conditional( "VALVORIO_USE_ADS" )]
	public static void initialize()
	{
		providers = new List<AdProvider>();
		providers.Add( AdProvider.createInstance<ValvorioUnityAds>() );
		providers.Add( AdProvider.createInstance<ValvorioAppLovin>() );

		AdProvider.adOpenedEvent += adShown;
		AdProvider.adClosedEvent += adHidden;
	}

	public static bool hasAdPreloaded()
	{
		int length = providers.Count;
		for( int i = 0, j = lookupStartIndex; i < length; i++ )
		{
			AdProvider testedProvider = providers[ j ];
			if( testedProvider.hasAdPreloaded() )
			{
				// The ready provider becomes the start, so a following show tries it first.
				lookupStartIndex = j; // next time look for ads, start looking from this provider
				return true;
			}

			j++;
			if( j >= length )
			{ j = 0; }
		}

		return false;
	}

	public static void show()
	{
		int length = providers.Count;
		AdProvider selectedProvider = null;
		for( int i = 0, j = lookupStartIndex; i < length; i++ )
		{
			selectedProvider = providers[ j ];
			if( selectedProvider.hasAdPreloaded() )
			{
				selectedProvider.showAndTell();
			}
			else
			{ selectedProvider = null; }

			j++;
			if( j >= length )
			{ j = 0; }

			// For example, with two providers starting at 0, if 0 is not ready and 1 is, 1 is
			// shown and j wraps to 0 for the next search.
			if( selectedProvider != null )
			{
				lookupStartIndex = j; // next time look for ads, start looking from the provider after this one
				break;
			}
		}

		if( selectedProvider == null && noAdFoundTimeoutEvent != null )
		{ noAdFoundTimeoutEvent(); }
	}

	private static void adShown()
	{
		if( isAdCurrentlyShown )
		{ return; }

		// The original flags are saved so adHidden restores them, leaving already muted channels
		// muted.
		sfxMutedOriginal = AudioManager.instance.isSoundMuted;
		musicMutedOriginal = AudioManager.instance.isMusicMuted;

		if( !sfxMutedOriginal )
		{
			AudioManager.instance.isSoundMuted = true;
		}

		if( !musicMutedOriginal )
		{		
			AudioManager.instance.isMusicMuted = true;
		}

		isAdCurrentlyShown = true;
		adShownInState = ValvorioGame.Instance.currentState;
		EventManager.StartListening( ValvorioEvent.StateChange, stateChanged );
	}

	private static void stateChanged()
	{
		// An ad shown while a state enters is told of that same change: only a later state hides it.
		if( ValvorioGame.Instance.currentState != adShownInState )
		{ adHidden(); }
	}

	private static void adHidden()
	{
		EventManager.StopListening( ValvorioEvent.StateChange, stateChanged );
		if( !isAdCurrentlyShown )
		{ return; }

		AudioManager.instance.isSoundMuted = sfxMutedOriginal;
		AudioManager.instance.isMusicMuted = musicMutedOriginal;
		isAdCurrentlyShown = false;
	}
}
