/*
 * Cycles through ToggleState entries in order and wraps to the first after the last. initialize
 * must run before nextState, because it sets maxIndex.
 */
using UnityEngine;

public class ToggleStateHolder : MonoBehaviour {
	public ToggleState[] states;
	public int currentIndex { get; private set; }

	private int maxIndex;

	public void initialize() {
		maxIndex = states.Length-1;
		currentIndex = 0;

		for(int i = maxIndex; i > -1; --i) {
			bool isTheState = states[i].isCurrentState();
			states[i].toggleVisualState(isTheState);

			// The loop runs from the end down, so when several states report as current the lowest
			// index wins; if none do, index 0 stays.
			if(isTheState) {
				currentIndex = i;
			}
		}
	}

	public ToggleState getCurrentState() {
		return states[currentIndex];
	}


	public void nextState() {
		states[currentIndex].toggleState(false);

		++currentIndex;
		if(currentIndex > maxIndex) {
			currentIndex = 0;
		}

		states[currentIndex].toggleState(true);
	}
}
