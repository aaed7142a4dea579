/*
 * Shows a container only in the listed game states and hides it in all others. It rechecks on
 * every state change and once at Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowUIInState : MonoBehaviour {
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
		if(validStates.Contains(ValvorioGame.Instance.currentState.id)) {
			// Activates only an inactive container and leaves one that is already visible
			// untouched.
			if(!container.activeSelf) {
				container.SetActive(true);
			}
		}
		else {
			container.SetActive(false);
		}
	}
}
