/*
 * Starts and stops child slide drawers on wall movement events and closes them all on load
 * transitions. In low quality only every third drawer starts and stops.
 */
using UnityEngine;

public class DrawerController : MonoBehaviour {

	[SerializeField] private SlideDrawerTweener[] drawers;
	[SerializeField] private int count;
	private int drawersStep = 1;

	private void Reset ()
	{

		drawers = GetComponentsInChildren<SlideDrawerTweener> (true);
		count = drawers.Length;
	}

	void Awake() {
		// Removing each handler before adding it keeps a single subscription if Awake runs again.
		WallMovement.startMovingEvent -= startAll;
		WallMovement.startMovingEvent += startAll;
		WallMovement.stopMovingEvent -= stopAll;
		WallMovement.stopMovingEvent += stopAll;
		ValvorioGame.loadTransitionEvent -= resetAll;
		ValvorioGame.loadTransitionEvent += resetAll;
		GameQuality.gameQualityChanged -= OnOptimize;
		GameQuality.gameQualityChanged += OnOptimize;
		OnOptimize ( GameQuality.isUsingLowQuality );
	}

	void OnDestroy() {
		GameQuality.gameQualityChanged -= OnOptimize;
		WallMovement.startMovingEvent -= startAll;
		WallMovement.stopMovingEvent -= stopAll;
		ValvorioGame.loadTransitionEvent -= resetAll;
	}

	void OnOptimize(bool _low ) {
		if (_low) {
			// With 7 drawers, a step of 3 touches indices 0, 3 and 6.
			drawersStep = 3;
		} else {
			drawersStep = 1;
		}
	}

	void resetAll() {
		// Resets every drawer regardless of step, so drawers skipped in low quality also close.
		for (int i = 0; i < count; i++) {
			drawers[i].resetClose();
		}
	}

	void stopAll() {
		for (int i = 0; i < count; i+=drawersStep) {
			drawers[i].finale();
		}
	}

	void startAll() {
		for (int i = 0; i < count; i+=drawersStep) {
			drawers[i].start();
		}
	}
}
