/*
 * Turns press, release and hover-out callbacks into a hold gesture. Holding for fullPressTime
 * unscaled seconds fires fullPressEvent, while releasing earlier fires shortTapEvent. pressedValue
 * tracks progress toward 1, and the two C# events mark the start and end of each hold.
 */
using UnityEngine;
using System;

public class PressAndHoldButton : MonoBehaviour {
	public event Action pressStartedEvent;
	public event Action pressEndedEvent;

	public UnityEngine.Events.UnityEvent fullPressEvent;
	public UnityEngine.Events.UnityEvent shortTapEvent;

	public float fullPressTime = 1;
	public float pressedValue { get; private set; }
	public float pressedTime { get; private set; }

	private PressState state = PressState.Free;


	public void UI_onPress() {
		if(state == PressState.Free) {
			startPress();
		}
	}


	public void UI_onRelease() {
		if(state == PressState.Pressing) {
			release();
			// release runs first, so pressEndedEvent fires before shortTapEvent.
			if(shortTapEvent != null) { shortTapEvent.Invoke(); }
		}
	}


	public void UI_onHoverOut() {
		// Called even when no press is active, so pressEndedEvent can fire without a matching
		// start.
		release();
	}


	// Private logic
	private void startPress() {
		state = PressState.Pressing;
		pressedTime = 0;
		if(pressStartedEvent != null) { pressStartedEvent(); }
	}


	private void Update() {
		if(state == PressState.Pressing) {
			pressedTime += Time.unscaledDeltaTime;
			pressedValue = pressedTime / fullPressTime;

			if(pressedValue >= 1) {
				pressedValue = 1;
				if(fullPressEvent != null) { fullPressEvent.Invoke(); }
				release();
			}
		}
	}


	private void release() {
		state = PressState.Free;
		pressedTime = 0;
		if(pressEndedEvent != null) { pressEndedEvent(); }
	}


	private enum PressState {
		Free,
		Pressing
	}
}
