/*
 * Shows a container in every game state except the listed ones. It reapplies this on each state
 * change and once at Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class HideUIInState : MonoBehaviour {
	[SerializeField]
	private List<GameStateID> validStates;
	[SerializeField]
	private GameObject container;

	private void Start() {
		EventManager.StartListening(ValvorioEvent.StateChange, onStateChange);
		onStateChange();
	}


	private void OnDestroy() {
		EventManager.StopListening(ValvorioEvent.StateChange, onStateChange);
	}


	private void onStateChange() {
		if(!validStates.Contains(ValvorioGame.Instance.currentState.id)) {
			container.SetActive(true);
		}
		else {
			container.SetActive(false);
		}
	}
}
