using System;
using UnityEngine;

/// <summary>
/// Timer class to simplify timing.
/// </summary>
public class Timer : MonoBehaviour
{
	public float timeLeft { get; private set; }

	public bool isRunning { get; private set; }

	public bool isLooping;

	bool paused;

    bool m_globallyPauseable = true;

    /// <summary>
    /// On by default, so a global pause holds every timer that does not turn it off.
    /// Re-subscribes to whichever global event matches the current paused state. Turning it off
    /// unsubscribes from both events.
    /// </summary>
    public bool globallyPauseable { get { return m_globallyPauseable; } set {
            m_globallyPauseable = value;
            Timer.globalPauseEvent -= pause;
            Timer.globalResumeEvent -= resume;
            if(m_globallyPauseable)
            {
                if (paused) Timer.globalResumeEvent += resume;
                else Timer.globalPauseEvent += pause;
            }
        } }

    public bool ignoreTimeScale;

	int timerSetOnFrame;

	float lastTimerWait;

	public event Action timerReachedZero;

	public static event Action globalPauseEvent;

	public static event Action globalResumeEvent;

	public static void globalPause(){
		if (globalPauseEvent != null) globalPauseEvent();
	}

	public static void globalResume(){
		if (globalResumeEvent != null) globalResumeEvent();
	}

	/// <summary>
	/// Createns new GameObject with Timer.
	/// </summary>
	/// <returns>the newly created instance.</returns>
	public static Timer create(){
		GameObject go = new GameObject("Timer");
		Timer timer = go.AddComponent<Timer>();

		return timer;
	}

	/// <summary>
	/// Creates a Timer that does an action and then destroyns it's gameObject.
	/// </summary>
	/// <param name="_timerDuration"></param>
	/// <param name="_onCompleteCallback"></param>
	/// <returns></returns>
	public static Timer doThisAndSelfDestruct(float _timerDuration = -1f, Action _onCompleteCallback = null){
		// Returns null without creating anything when there is no callback or the duration is not
		// positive.
		if (_onCompleteCallback == null || _timerDuration <= 0) return null; //if we have nothing to call, skip the timer...

		GameObject hostObject = new GameObject("Timer-AutoDestruct");
		Timer timer = hostObject.AddComponent<Timer>();

		Action justDoItAndDestroyCallback = () =>
		{
			_onCompleteCallback();
			// The host object is destroyed after the callback runs, so the callback can still use
			// the timer.
			UnityEngine.Object.Destroy(hostObject);
		};

		timer.setTimer(_timerDuration, justDoItAndDestroyCallback);
		return timer;
	}

	public void Awake(){
		paused = false;
		isRunning = false;
		// Removing before adding keeps a single subscription, made only while globallyPauseable
		// is on.
		Timer.globalPauseEvent -= pause;
		if (m_globallyPauseable) Timer.globalPauseEvent += pause;
	}

	public void Update(){

		if (paused) {
			return;
		}

		if (isRunning == false) {
			return;
		}
		
		if (ignoreTimeScale) {
			// unscaledDeltaTime keeps counting while Time.timeScale is 0.
			timeLeft -= Time.unscaledDeltaTime;
		} else {
			timeLeft -= Time.deltaTime;
		}

		if (timeLeft <= 0) {
			
			// An overshoot is not carried over. A looping timer restarts from the full wait, so
			// the period drifts by up to one frame.
			immediateFinish();
		}
	}

	void immediateFinish(){
		timeLeft = 0;
		isRunning = false;
		// The callback may call setTimer. That updates timerSetOnFrame, so the loop restart and
		// the listener clearing below are skipped and the new timer is kept.
		if(timerReachedZero != null) timerReachedZero();

		// Only restart a looping timer after a frame has passed. If not, we risk infinite loop.
		if(Time.frameCount != timerSetOnFrame)
		{
			if(isLooping)
			{
				timeLeft = lastTimerWait;
				isRunning = true;
			}
			else timerReachedZero = null;
		}
	}

	/// <summary>
	/// re-timer a running timer to immediately reach zero.
	/// </summary>
	public void forceImmediateFinish(){
		if(isRunning == false) return;

		immediateFinish();
	}

	/// <summary>
	/// Reset and clear some CommonTimerComponent properties.
	/// </summary>
	public void resetClear(){
		// Clears the listener and stops the timer without triggering it. timeLeft keeps its old
		// value.
		timerReachedZero = null;
		isLooping = false;

		isRunning = false;
		paused = false;
	}

	/// <summary>
	/// Sets a timer to count down for a certain time and do the specified action when timer reaches zero. Timer is not looping by default.
	/// </summary>
	/// <param name="_timerWait">Duration, in seconds</param>
	/// <param name="_eventListener">Event listener. This will happen once when timer hits 0.</param>
	/// <param name="_autoLoop"> "true" to enable looping. Default is off.</param>
	public void setTimer(float _timerWait, Action _eventListener, bool _autoLoop = false){
		// The frame number recorded here lets immediateFinish tell whether a callback re-armed the
		// timer in the same frame.
		timerSetOnFrame = Time.frameCount; // Record the frame count we start the timer, so we dont loop the timer within a single frame.
		// Trying to ascertain nothing is currently bound to this timer.
		timerReachedZero = null;
		// Assigning null before adding guarantees exactly one listener.
		timerReachedZero += _eventListener;

		timeLeft = _timerWait;
		lastTimerWait = _timerWait;
		isLooping = _autoLoop;
		isRunning = true;
	}

	public void pause()
	{
        // While paused, the timer only listens for the global resume event. resume swaps back to
        // listening for global pause while globallyPauseable is on.
        Timer.globalPauseEvent -= pause;
        Timer.globalResumeEvent -= resume;
        Timer.globalResumeEvent += resume;
        paused = true;
	}

	public void resume()
	{
        Timer.globalResumeEvent -= resume;
        Timer.globalPauseEvent -= pause;
        if (m_globallyPauseable) Timer.globalPauseEvent += pause;
        paused = false;
	}

	public void destroy()
	{
		Timer.globalPauseEvent -= pause;
		Timer.globalResumeEvent -= resume;

		isRunning = false;
		timerReachedZero = null;
		// Destroying the object triggers OnDestroy, which calls destroy again. The second call
		// only unsubscribes again and re-requests destruction.
		Destroy(gameObject);
	}

	public void OnDestroy()
	{
		// Unsubscribing here stops the static events from keeping references to destroyed timers.
		destroy();
	}
}
