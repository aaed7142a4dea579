using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
/*==============================================
CLASS : EventManager
Send an event through the unity event system.
==============================================*/
public class EventManager : MonoBehaviour 
{
	private Dictionary<ValvorioEvent, UnityEvent> eventDictionary;

	//Single instance of the Event Manager
	static EventManager eventManager;

	public EventManager() {}

	/// <summary>
	/// Searches the scene once and then caches the result. If none is found it returns null and
	/// logs again on every access.
	/// </summary>
	public static EventManager instance
    {
        get{
			if( !eventManager ) {
				//Look for the instance
				eventManager = FindObjectOfType( typeof( EventManager ) ) as EventManager;
				if( !eventManager ) {
					//If instance does not exist log the erorr.
					Debug.LogError ("There needs to be one active EventManager script on a GameObject in your scene.");
				} else {
					eventManager.Init();
				}
			}
			return eventManager;
		}
	}

	void Init()
	{
		// Init only creates the dictionary once, so later calls keep existing listeners.
		if( eventDictionary == null )
			eventDictionary = new Dictionary<ValvorioEvent, UnityEvent>();
	}

	//Start listening to an event with an event index
	public static void StartListening( ValvorioEvent _event, UnityAction _listener )
	{
		UnityEvent thisEvent = null;
		// There is one UnityEvent per event key, created when its first listener is added.
		if( instance.eventDictionary.TryGetValue( _event, out thisEvent ) )
		{
			thisEvent.AddListener( _listener );
		}
		else 
		{
			thisEvent = new UnityEvent();
			thisEvent.AddListener( _listener );
			instance.eventDictionary.Add( _event, thisEvent );
		}
	}
	//Stop listening to an event with an event index
	public static void StopListening( ValvorioEvent _event, UnityAction _listener )
	{
		// This checks the field, not instance, so stopping after the manager is gone doesn't
		// search the scene or log an error.
		if( eventManager == null ) return;
		UnityEvent thisEvent = null;
		if( instance.eventDictionary.TryGetValue( _event, out thisEvent ) )
		{
			thisEvent.RemoveListener( _listener );
		}
	}
	//TRIGGER AN EVENT 
	public static void TriggerEvent( ValvorioEvent _event )
	{
		UnityEvent thisEvent = null;
		// An event with no listeners is ignored.
		if( instance.eventDictionary.TryGetValue( _event, out thisEvent ) )
		{
			thisEvent.Invoke();
		}
	}
}
