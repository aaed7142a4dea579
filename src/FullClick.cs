/*
 * Fires fullClickEvent only for a press followed by a release. A hover-out in between cancels the
 * pending press.
 */
using UnityEngine;

public class FullClick : MonoBehaviour {
	public UnityEngine.Events.UnityEvent fullClickEvent;

	private const int STATE_UNPRESSED = 0;
	private const int STATE_PRESSED = 1;
	private int state = STATE_UNPRESSED;

	public void UI_onPress() {
		if(state < STATE_PRESSED) {
			state = STATE_PRESSED;
		}
	}


	public void UI_onRelease() {
		if(state == STATE_PRESSED) {
			state = STATE_UNPRESSED;
			if(fullClickEvent != null) { fullClickEvent.Invoke(); }
		}
	}


	public void UI_onHoverOut() {
		state = STATE_UNPRESSED;
	}
}
