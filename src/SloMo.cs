/*
 * Toggles global slow motion by dividing timeScale, fixedDeltaTime and maximumDeltaTime by eight,
 * or multiplying them back, then broadcasts the resulting scale.
 */
using UnityEngine;

public static class SloMo {

	private const float SLOW_FACTOR = 8f;
	private static float newTimeScale = 1f/SLOW_FACTOR;

	public static event System.Action<float> timeFlowChanged;

	public static void toggleSlowMotion() {
		// For example, 1 becomes 0.125 and fixedDeltaTime 0.02 becomes 0.0025. Any scale other
		// than exactly 1 or newTimeScale changes nothing, yet the event still fires.
		if (Time.timeScale == 1f) {
			newTimeScale = Time.timeScale/SLOW_FACTOR;
			Time.timeScale = newTimeScale;
			Time.fixedDeltaTime /= SLOW_FACTOR;
			Time.maximumDeltaTime /= SLOW_FACTOR;
		} else if (Time.timeScale == newTimeScale) {
			Time.timeScale = 1f;
			Time.fixedDeltaTime *= SLOW_FACTOR;
			Time.maximumDeltaTime *= SLOW_FACTOR;
		}
		if (timeFlowChanged != null) {
			timeFlowChanged(Time.timeScale);
		}
	}

	public static void resetNormalTime() {
		// Both helpers toggle only from the opposite state, so repeated calls don't stack.
		if (Time.timeScale != 1f) {
			toggleSlowMotion();
		}
	}

	public static void startTimeSlowDown() {
		if (Time.timeScale == 1f) {
			toggleSlowMotion();
		}
	}
}
