/*
 * Slides a visual transform between an in and an out position on animation curves, driven from
 * Update through a swappable updateDelegate. Each phase sets tweenEndTime, the per-frame step
 * (open, close or wait) and an onFinishDelegate that starts the next phase. This forms chains such
 * as the endless open, burst-and-close, random wait loop, or a delayed single open for the win
 * prize. stop clears both delegates, halting any chain.
 */
using UnityEngine;
using System;

public class SlideDrawerTweener : MonoBehaviour {
    
	[SerializeField]
	Transform visual;
	[SerializeField]
	Transform targetIn;
	[SerializeField]
	Transform targetOut;
	[SerializeField]
	Transform particleSource;


	Vector3 targetInPosition;
	Vector3 targetOutPosition;

	[SerializeField]
	AnimationCurve curveOpen;
    [SerializeField]
    AnimationCurve curveClose;

    Action updateDelegate;
	Action onFinishDelegate;
	float tweenEndTime;

	public float durationOpen = 1.0f;
	public float durationClose = 1.0f;

	[SerializeField]
	float maxWait = 2.0f;
	[SerializeField] float minWait;
	float relativeTime;
	float timeLeft;


	void Awake () {
		// Positions are cached once, so moving the target transforms later has no effect.
		targetInPosition = targetIn.localPosition;
		targetOutPosition = targetOut.localPosition;

		visual.localPosition = targetInPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if(updateDelegate == null)
			return;
		this.updateDelegate ();
	}

    public void start()
    {
        startOpenLooping();
    }

    public void startClose()
    {
        // Close tweens run from out to in, so the visual is first snapped out.
        visual.localPosition = targetOutPosition;
        tweenEndTime = Time.time + durationClose;
        updateDelegate = closeTween;
        onFinishDelegate = null;
    }

    public void stop()
    {
        onFinishDelegate = null;
        updateDelegate = null;
    }

    public void resetClose()
    {
        particleSource.gameObject.SetActive(false);
        stop();
        visual.localPosition = targetInPosition;
    }

    public void finale()
    {
        // Shows the particle source, then opens once without looping.
        particleSource.gameObject.SetActive(true);
        startOpen();
    }

   public void startWinPrizeAnimation(float _delay)
    {
        visual.localPosition = targetInPosition;
        tweenEndTime = Time.time + _delay;
        updateDelegate = waitUpdate;
        // After the delay, part 1 opens once and ends with no follow-up.
        onFinishDelegate = winPrizeAnimationPart1;
    }

    private void winPrizeAnimationPart1()
    {
        tweenEndTime = Time.time + this.durationOpen;
        updateDelegate = openTween;
        onFinishDelegate = null;
    }

   void startOpen () {
		visual.localPosition = targetInPosition;
		tweenEndTime = Time.time + this.durationOpen;
		updateDelegate = openTween;
		onFinishDelegate = null;
	}

	void startOpenLooping () {
		visual.localPosition = targetInPosition;
		tweenEndTime = Time.time + this.durationOpen;
		updateDelegate = openTween;
		onFinishDelegate = startCloseLooping;
	}
	
	void startCloseLooping () {
		// Bursts paper particles at particleSource as each close in the loop begins.
		particleBurst ();
		visual.localPosition = targetOutPosition;
		tweenEndTime = Time.time + this.durationClose;
		updateDelegate = closeTween;	
		onFinishDelegate = startOpenLoopingWithRandomDelay;
	}

	void startOpenLoopingWithRandomDelay()
	{
		// Waits a float random time between minWait and maxWait seconds, then reopens.
		tweenEndTime = Time.time + UnityEngine.Random.Range (minWait, maxWait);
		updateDelegate = waitUpdate;	
		onFinishDelegate = startOpenLooping;
	}

	void startRandomWait( Action _nextStartAction)
	{
		onFinishDelegate = _nextStartAction;
		tweenEndTime = Time.time + UnityEngine.Random.Range (minWait, maxWait);
		updateDelegate = waitUpdate;	
	}

	/// <summary>
	/// onFinishDelegate is called without a null check, so every wait phase must set one first.
	/// </summary>
	void waitUpdate()
	{
		timeLeft =  tweenEndTime - Time.time;
		if(timeLeft <= 0)
		{
			// Cleared before the callback so a phase started inside it keeps its own
			// updateDelegate.
			updateDelegate = null;
			onFinishDelegate();
		}
	}

	void openTween () {
		timeLeft = tweenEndTime - Time.time;
		if(timeLeft <= 0)
		{
			relativeTime = 1;
		}else{
			// Progress from 0 to 1 comes from remaining time: durationOpen 1 with 0.25 s left
			// gives 0.75, and an overrun is set to exactly 1 so the last frame lands on the
			// curve's end.
			relativeTime = 1 - timeLeft /  durationOpen;
		}
		float tweenValue =  curveOpen.Evaluate( relativeTime);
		visual.localPosition = Vector3.Lerp(targetInPosition, targetOutPosition, tweenValue);

		if(relativeTime >= 1) // tween finished
		{
			updateDelegate = null;
            if (onFinishDelegate != null)
            {
                onFinishDelegate();
            }
		}
	}


	void closeTween () {
		timeLeft =  tweenEndTime - Time.time;
		if(timeLeft <= 0)
		{
			relativeTime = 1;
		}else{
			relativeTime = 1 - timeLeft /  durationClose;
		}
		float tweenValue =  curveClose.Evaluate( relativeTime);
		// Lerps from out to in, the reverse of openTween.
		visual.localPosition = Vector3.Lerp(targetOutPosition, targetInPosition, tweenValue);
		
		if(relativeTime >= 1) // tween finished
		{
			updateDelegate = null;
            if (onFinishDelegate != null)
            {
                onFinishDelegate();
            }
			
		}
	}

	void particleBurst()
	{
		PaperEffect.Run (particleSource.position);
	}
}
