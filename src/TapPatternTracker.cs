/*
 * Recognises a rhythm of taps. tap starts the pattern, and each beat arms a child Timer whose
 * expiry either fails the pattern (beats that need a tap) or advances it (avoid beats). Completing
 * every beat raises patternCompletedEvent, and a failure starts a five-second cooldown. Tracking
 * is a static switch that Awake turns off, so enableTracking must be called before taps count.
 */
using System;
using UnityEngine;

public class TapPatternTracker : MonoBehaviour
{
	#region base classes

	class TapPatternBeat
	{
		public float duration;
	}

	class DoBeat : TapPatternBeat
	{
		public DoBeat(float _duration)
		{
			this.duration = _duration;
		}
	}

	class AvoidBeat : TapPatternBeat
	{
		public AvoidBeat(float _duration)
		{
			this.duration = _duration;
		}
	}

	#endregion

	#region events

	public static event Action patternCompletedEvent;

	#endregion

	static bool isTrackingDisabled = false;

	TapPatternBeat[] beats;

	int beatCount;

	int currentIndex;

	Timer timer;

	bool isCoolingDown = false;

	public static void disableTracking()
	{
		isTrackingDisabled = true;
	}

	public static void enableTracking()
	{
		isTrackingDisabled = false;
	}

	void Awake()
	{
		disableTracking();
	}

	/// <summary>
	/// For Unity UI OnClick() events.
	/// </summary>
	public void tap(){
		if (timer == null) {
			timer = Timer.create();
			timer.transform.parent = transform;
			timer.name = "TapPatternTimer";
		}

		if (isCoolingDown || isTrackingDisabled) {
			// Tapping while a beat or cooldown timer runs fails again, which restarts the
			// five-second wait.
			if (timer.isRunning) failAndResetPattern();
			return;
		}

		if (beats == null) {
			beatCount = 8;
			beats = new TapPatternBeat[beatCount];
			// Index 0 is never armed: the first tap moves straight to index 1, so this pattern is
			// eight taps, each within one second of the last.
			beats[0] = null;
			beats[1] = new DoBeat(1f);
			beats[2] = new DoBeat(1f);
			beats[3] = new DoBeat(1f);
			beats[4] = new DoBeat(1f);
			beats[5] = new DoBeat(1f);
			beats[6] = new DoBeat(1f);
			beats[7] = new DoBeat(1f);
		}

		if (timer.isRunning) {
			if (this.beats[this.currentIndex] is AvoidBeat) {
				failAndResetPattern();
			} else nextBeat();	
		} else {
			this.currentIndex = 0;
			nextBeat();
		}
	}

	void clearCooldown()
	{
		this.timer.resetClear();
		this.isCoolingDown = false;
		this.currentIndex = 0;
	}
		
	void nextBeat()
	{
		if (isTrackingDisabled) {
			failAndResetPattern();
			return;
		}
			
		this.timer.resetClear();
		this.currentIndex++;
		if (this.currentIndex < beatCount) {
			if (this.beats[this.currentIndex] is AvoidBeat) {
				timer.setTimer(this.beats[this.currentIndex].duration, nextBeat);
			} else {
				timer.setTimer(this.beats[this.currentIndex].duration, failAndResetPattern);
			}
		} else {
			if (patternCompletedEvent != null) patternCompletedEvent();
			clearCooldown();
		}
	}

	void failAndResetPattern()
	{
		this.isCoolingDown = true;
		this.timer.resetClear();
		this.timer.setTimer(5f, clearCooldown);
	}
}
