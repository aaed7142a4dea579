using System;
using UnityEngine;

public class ValvorioGame : MonoBehaviour
{
	#region Debug

	/// <summary>
	/// State machine debug label.
	/// </summary>
	[SerializeField]
	private UILabel debugLabel;

	#endregion
	
	public static ValvorioGame Instance;

	public GameState currentState;

	public GameState nextState { get; private set; }

	public static event Action loadTransitionEvent;

	private static bool isReloadNeeded = false;

	public static void initialize()
	{
		// Looks up the scene object only when no instance is set yet; if none exists the next line
		// fails.
		if (Instance == null)
			Instance = FindObjectOfType<ValvorioGame>();

		Instance.initializeInstance();
	}

	private void initializeInstance()
	{
		// Sets the single entry point state as the current state...
		currentState = GameEntryState.designatedEntryState.state;
		// ...and enters it!
		currentState.enter();

		debugUpdateLabel();

		CharacterSelector.load();

		new GameObject("Store").AddComponent<ValvorioUnibillStore>();
	}

	private void debugUpdateLabel()
	{
	}
	
	#region Utilities

	public static void goToState(GameState _state, bool _reloadGame = false, bool _skipTransition = false)
	{
		Instance.nextState = _state;
		isReloadNeeded = _reloadGame;

		if (_skipTransition)
			commitStateChange();
		else
		{
			// These three pairs switch at once without waiting for the fill transition.
			if (Instance.nextState.id == GameStateID.EndGameWait) // Special case
				commitStateChange();
			else if (Instance.currentState.id == GameStateID.EndGameWait
				&& Instance.nextState.id == GameStateID.PostGame)
				commitStateChange();
			else if (Instance.currentState.id == GameStateID.PreGame && Instance.nextState.id == GameStateID.Play)
				commitStateChange();
			else
			{
				// Subscribes before raising the event so the commit cannot miss the fully hidden
				// signal.
				waitForNextState();
				EventManager.TriggerEvent(ValvorioEvent.InitiateStateChange);
			}
		}
	}

	private static void waitForNextState()
	{
		// Removing first keeps repeated requests from committing the change more than once.
		FillUnfillSprite.fullHiddenEvent -= commitStateChange;
		FillUnfillSprite.fullHiddenEvent += commitStateChange;
	}

	private static void commitStateChange()
	{
		// Runs only when a reload was asked for; this raises an exception if nobody has
		// subscribed.
		if (isReloadNeeded)
			loadTransitionEvent();

		// Unsubscribes first so later fill animations do not commit a state change again.
		FillUnfillSprite.fullHiddenEvent -= commitStateChange;

		// Exit of the old state runs before the swap and enter of the new one, so listeners never
		// overlap.
		Instance.currentState.exit();
		Instance.currentState = Instance.nextState;

		// Cleared before enter, so a state that calls goToState while entering sets its own next
		// state.
		Instance.nextState = null;

		// Raised before enter, so what the new state starts listening to while entering (the ad
		// system's unmute on StateChange) is not told of this very change.
		EventManager.TriggerEvent(ValvorioEvent.StateChange);

		Instance.currentState.enter();

		Instance.debugUpdateLabel();
	}

	#endregion
}
