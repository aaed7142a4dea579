/*
 * Raises a configured event from a UI call. Calls made while the shared button cooldown runs are
 * ignored, and each dispatch restarts that cooldown.
 */
using UnityEngine;

public class SimpleEventDispatcher : MonoBehaviour {
	[SerializeField]
	private ValvorioEvent valvorioEvent;


	public void UI_simpleSignal() {
		if(ValvorioButton.cooldown.isRunning) {
			return;
		}
		EventManager.TriggerEvent(valvorioEvent);
		ValvorioButton.cooldown.setTimer(ValvorioButton.GLOBAL_COOLDOWN, null, false);
	}
}
