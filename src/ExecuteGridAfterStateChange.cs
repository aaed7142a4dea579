/*
 * Tells a grid to reposition whenever the game enters one of the listed states. It also checks
 * once at Start, so a state that is already active is handled.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExecuteGridAfterStateChange : MonoBehaviour {
	[SerializeField]
	private List<GameStateID> validStates;
	[SerializeField]
	private UIGrid grid;


	private void Start() {
		EventManager.StartListening(ValvorioEvent.StateChange, onStateChange);
		onStateChange();
	}


	private void OnDestroy() {
		EventManager.StopListening(ValvorioEvent.StateChange, onStateChange);
	}


	private void onStateChange() {
		if(validStates.Contains(ValvorioGame.Instance.currentState.id)) {
			grid.repositionNow = true;
		}
	}

}
