/*
 * Runs the locked drawer prize sequence as a chain of per-frame steps. Update calls
 * updateDelegate, and each step, once done, clears it and calls onFinishedDelegate, which starts
 * the next step through startTween. The steps are: a reminder shake alternating with idle waits; a
 * coin-counting phase with an iTween shake; a lever pull; staggered drawer opening; drawer closing
 * and a wait; an explosion scale; and finally the prize visual spinning and growing in before
 * animationCompleteEvent. reset, run on Awake and on entering the win prize state, closes the
 * drawers, zeroes the static counters and re-subscribes to coinArrivedEvent. The final step scales
 * visualTransform toward targetScale, both of which a setVisual method sets.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Class responsible for the visual aspects found in the locked drawer UI.
/// </summary>
public class DrawerAppearance : MonoBehaviour 
{
	#region Action events

	/// <summary>
	/// Raised when the prize visual has finished growing in, the last step of the chain.
	/// </summary>
	public static Action animationCompleteEvent;

	#endregion

	#region Contants

	private const float FULL_CIRCLE = 360f;
	private const int DRAWER_COUNT = 4;
	/// <summary>
	/// Prize visuals start at this near-zero scale and stay hidden until the final grow step.
	/// </summary>
	private static readonly Vector3 MINIMUM_VISUAL_SCALE = Vector3.one * 0.00001f;
	private const string CHARACTER_VISUALS_PATH = "CharacterSelectors/";
	private const string WEAPON_VISUALS_PATH = "WeaponVisuals/";

	#endregion

	#region Static private variables

	/// <summary>
	/// Value of the current appearance.
	/// The value is incremented per-coin as each coin lands. 
	/// </summary>
	private static int appearanceValue;

	/// <summary>
	/// Duplicated from the observable appearance value. Used as a direct 0-1 value
	/// to use when lerping the appearance.
	/// </summary>
	private static float lerpAmount;

	#endregion

	#region Inspector variables
	
	[Header("Required references")]
	[SerializeField] private SlideDrawerTweener[] drawers;
	[SerializeField] private Transform cachedTransform;
	[SerializeField] private AnimationCurve reminderShakeCurve;
	[SerializeField] private AnimationCurve explosionScaleCurve;
	[SerializeField] private ParticleSystem explosionParticles;

	[Header("Visual scale tween")]
	[SerializeField] private float visualScaleDuration;
	[SerializeField] private GameObject visualRootOffsetDown;
	[SerializeField] private GameObject visualRootCenter;
	[SerializeField] private GameObject visualRootCenterEffects;
	[SerializeField] private Transform visualTransform;
	[SerializeField] private AnimationCurve visualScaleCurve;
	private Vector3 targetScale;
	
	[Header("Lever pull tween")]
	[SerializeField] private float leverPullDuration;
	[SerializeField] private Transform leverPullTransform;
	[SerializeField] private AnimationCurve leverPullCurve;
	private Vector3 leverOriginalLocalEulerAngles;
	private Quaternion originalRotation;

	[Header("iTween for shake")]
	[SerializeField] private float shakeAmount = 15f;
	[SerializeField] private float shakeTweenLength = 3f;


	[Header("Reminder shake tween")]
	[SerializeField] private float reminderShakeDuration = 1f;
	[SerializeField] private float reminderShakeIdleDuration = 0.9f;

	[Header("Explosion tween")]
	[SerializeField] private float explosionScaleDuration = 0.5f;

	#endregion

	#region Private variables
	
	private float tweenStartTime;
	private float tweenDuration;
	private Action updateDelegate;
	private Action onFinishedDelegate;

	#endregion

	#region Mono Behaviour Methods
	
	void Reset()
	{
		cachedTransform = transform;
		gatherDrawerReferences();
	}

	[ContextMenu("Gather drawer references")]
	private void gatherDrawerReferences()
	{
		drawers = gameObject.GetComponentsInChildren<SlideDrawerTweener>(true);
	}

	private void incrementValue()
	{
		if(appearanceValue == 0)
		{
			startCoinInputTween();
		}

		// Each counted coin advances the coin-input progress by one step.
		appearanceValue++;
		updateLerp();
	}

	private static void updateLerp()
	{
		// The float cast avoids integer division, which would give 0 for every count below 25.
		// After 5 of 25 coins lerpAmount is 0.2; at 25 it reaches 1, the value coinInputTween
		// waits for.
		lerpAmount = appearanceValue / (float)CoinStream.COIN_COUNT;

		if(lerpAmount >= 1f)
		{
			lerpAmount = 1f;
		}
	}

	void Awake()
	{
		// These rest poses are what reset, stopShaking and startWaitToReminder restore.
		leverOriginalLocalEulerAngles = leverPullTransform.localEulerAngles;
		originalRotation = cachedTransform.localRotation;

		GameState.winPrizeState.enterStateEvent -= reset;
		GameState.winPrizeState.enterStateEvent += reset;

		reset();
		updateLerp();
	}
	
	[ContextMenu("Reset")]
	public void reset()
	{
		// Expects at least DRAWER_COUNT (four) entries in drawers.
		for(int i = 0; i < DRAWER_COUNT; i++)
		{
			drawers[i].resetClose();
		}

		updateDelegate = null;
		onFinishedDelegate = null;
		appearanceValue = 0;
		lerpAmount = 0f;
		cachedTransform.localScale = Vector3.one;
		cachedTransform.localRotation = originalRotation;
		
		if(visualTransform != null)
		{
			visualTransform.localScale =  MINIMUM_VISUAL_SCALE;
		}

		// Removing before adding keeps one subscription each across repeated resets.
		CoinStreamCoin.coinArrivedEvent -= incrementValue;
		CoinStreamCoin.coinArrivedEvent += incrementValue;
		CoinStreamCoin.coinArrivedEvent -= startCoinInputTween;
		CoinStreamCoin.coinArrivedEvent += startCoinInputTween;

		// A reset sequence always starts in the reminder loop, which runs until the first coin
		// arrives.
		startReminderToWait();
	}

	/// <summary>
	/// Replaces any earlier prize visual, so only one exists under the roots at a time.
	/// </summary>
	private GameObject setVisual(GameObject _prefab, GameObject _root)
	{
		if(visualTransform != null)
		{
			Destroy(visualTransform.gameObject);
		}

		GameObject visual = NGUITools.AddChild(_root, _prefab);
		visualTransform =  visual.transform;
		visualTransform.localScale = MINIMUM_VISUAL_SCALE;
		return visual;
	}

	public void setVisualCharacter(string _characterPrefabName)
	{
		GameObject characterPrefab = Resources.Load<GameObject>(CHARACTER_VISUALS_PATH + _characterPrefabName);
		GameObject instance = setVisual(characterPrefab, visualRootOffsetDown);
		// The character grows to unit scale, while weapon and token visuals grow to 160.
		targetScale = Vector3.one;

		PlayerWeaponSelector weaponSelector = instance.GetComponentInChildren<PlayerWeaponSelector>();
		weaponSelector.addWeapon();
	}

	public void setVisualWeapon(string _weaponPrefabName)
	{
		GameObject weaponPrefab = Resources.Load<GameObject>(WEAPON_VISUALS_PATH + _weaponPrefabName);
		setVisual(weaponPrefab, visualRootCenterEffects);
		targetScale = Vector3.one * 160;
	}

	public void setVisualToken()
	{
		GameObject tokenPrize = Resources.Load<GameObject>("UITokenPrize");
		setVisual(tokenPrize, visualRootCenter);
		targetScale = Vector3.one * 160;
	}

	private void startCoinInputTween()
	{
		CoinStreamCoin.coinArrivedEvent -= startCoinInputTween;
		// The zero duration is not used here: this step ends when coin counting drives lerpAmount
		// to 1, not after a time. Replacing updateDelegate and onFinishedDelegate stops the
		// reminder loop.
		startTween(coinInputTween, 0f);
		onFinishedDelegate = onCoinInputComplete;
		startShaking();
	}

	private void startShaking()
	{
		Hashtable hash = new Hashtable();
		hash.Add("x", shakeAmount);
		hash.Add("y", shakeAmount);
		hash.Add("z", shakeAmount);
		// A ping-pong loop that ignores time scale keeps shaking until stopShaking calls
		// iTween.Stop.
		hash.Add("looptype", iTween.LoopType.pingPong);
		hash.Add("time", shakeTweenLength);
		hash.Add("space", Space.Self);
		hash.Add("ignoretimescale", true);
		iTween.ShakeRotation(gameObject, hash);
	}

	private void stopShaking()
	{
		iTween.Stop(gameObject);
		// Snaps back to the rest rotation, since stopping iTween can leave the shake mid-swing.
		cachedTransform.localRotation = originalRotation;
	}

	private void Update()
	{
		if(updateDelegate != null)
		{
			updateDelegate();
		}
	}

	private void coinInputTween()
	{
		if(lerpAmount >= 1f)
		{
			updateDelegate = null;
			
			if(onFinishedDelegate != null)
			{
				onFinishedDelegate();
			}
		}
	}

	private void shakeReminderTween()
	{
		// lerpAmount is shared with coin counting and with every other step, and each step
		// overwrites it.
		lerpAmount = lerpAmountFromTime();
		float curveValue = reminderShakeCurve.Evaluate(lerpAmount);
		cachedTransform.localRotation = Quaternion.AngleAxis(curveValue, Vector3.right);

		if(lerpAmount >= 1f)
		{
			updateDelegate = null;
			
			if(onFinishedDelegate != null)
			{
				onFinishedDelegate();
			}
		}
	}

	private float lerpAmountFromTime()
	{
		// Returns elapsed time as a 0 to 1 fraction: 0.25 s into a 1 s tween gives 0.25. A zero
		// duration returns 1 on the first frame.
		float secondsElapsed = Time.time - tweenStartTime;
		
		if(secondsElapsed >= tweenDuration)
		{
			return 1f;
		}

		return (secondsElapsed / tweenDuration);
	}

	private void explosionTweenUpdate()
	{
		lerpAmount = lerpAmountFromTime();
		float curveValue = explosionScaleCurve.Evaluate(lerpAmount);
		cachedTransform.localScale = Vector3.one * curveValue;
	
		if(lerpAmount >= 1f)
		{
			updateDelegate = null;
			
			if(onFinishedDelegate != null)
			{
				onFinishedDelegate();
			}
		}
	}

	private void waitUpdate()
	{
		float timeElapsed = Time.time - tweenStartTime;
		
		if(timeElapsed >= tweenDuration)
		{
			updateDelegate = null;
			
			if(onFinishedDelegate != null)
			{
				onFinishedDelegate();
			}
		}
	}

	private void onCoinInputComplete()
	{
		// Unsubscribing here means coins arriving after the count is complete are not counted.
		CoinStreamCoin.coinArrivedEvent -= incrementValue;
		stopShaking();
		startLeverPull();
	}

	private void startLeverPull()
	{
		onFinishedDelegate = startDrawerOpen;
		startTween(leverPullUpdate, leverPullDuration);
	}

	private void leverPullUpdate()
	{
		lerpAmount = lerpAmountFromTime();
		// A curve value of 1 rotates the lever 90 degrees backward around its local x axis,
		// relative to its rest angles.
		Vector3 additionalRotation = Vector3.right * leverPullCurve.Evaluate(lerpAmount) * -1 * 90;
		leverPullTransform.localEulerAngles = leverOriginalLocalEulerAngles + additionalRotation;

		if(lerpAmount >= 1f)
		{
			updateDelegate = null;
			
			if(onFinishedDelegate != null)
			{
				onFinishedDelegate();
			}
		}
	}

	private void startTween(Action _updateDelegate, float _duration)
	{
		updateDelegate = _updateDelegate;
		tweenDuration = _duration;
		tweenStartTime = Time.time;
	}

	private void startDrawerOpen()
	{
		leverPullTransform.localEulerAngles = leverOriginalLocalEulerAngles;

		float drawerDelay = 0f;
		float outerDuration = 0f;

		// Each drawer starts half of its open duration after the previous one. With four drawers
		// of durationOpen 1, the delays are 0, 0.5, 1 and 1.5.
		for(int i = 0; i < DRAWER_COUNT; i++)
		{
			drawers[i].startWinPrizeAnimation(drawerDelay);
			outerDuration = drawers[i].durationOpen * 0.5f;
			drawerDelay += outerDuration;
		}

		// The last drawer's half duration is added once more. In the example above the wait is 2 +
		// 0.5 = 2.5 s, which is when the last drawer, started at 1.5, finishes its 1 s opening.
		float finalWaitDuration = drawerDelay + outerDuration;
		startTween(waitUpdate, finalWaitDuration);
		onFinishedDelegate = closeDrawers;
	}

	private void closeDrawers()
	{
		for(int i = 0; i < DRAWER_COUNT; i++)
		{
			drawers[i].startClose();
		}

		// The reminder idle duration is reused as the pause between closing and the explosion.
		startTween(waitUpdate, reminderShakeIdleDuration);
		onFinishedDelegate = startExplosion;
	}
	
	private void startWaitToReminder()
	{
		// Restores the rest rotation after each shake, which leaves the rotation wherever its
		// curve ended.
		cachedTransform.localRotation = originalRotation;
		startTween(waitUpdate, reminderShakeIdleDuration);
		onFinishedDelegate = startReminderToWait;
	}

	private void startReminderToWait()
	{
		startTween(shakeReminderTween, reminderShakeDuration);
		onFinishedDelegate = startWaitToReminder;
	}

	private void startExplosion()
	{
		startTween(explosionTweenUpdate, explosionScaleDuration);
		onFinishedDelegate = onExplosionFinished;
	}

	private void onExplosionFinished()
	{
		// Clearing this makes the grow step the end of the chain. Setting the scale to zero hides
		// the drawer unit itself.
		onFinishedDelegate = null;
		cachedTransform.localScale = Vector3.zero;

		if(WinPrizeStateUI.lastRolledPrize.isNewUnlock)
		{
			// For a new unlock, child particle systems play too and the laser explosion sound is
			// used.
			explosionParticles.Play(true);
			AudioManager.playEffect(AudioID.LaserExplosion);
		}
		else
		{
			explosionParticles.Play(false);
			AudioManager.playEffect(AudioID.Explosion);
		}

		startTween(characterScaleUpdate, visualScaleDuration);
	}

	private void characterScaleUpdate()
	{
		lerpAmount = lerpAmountFromTime();
		float curveValue = visualScaleCurve.Evaluate(lerpAmount);
		// The scale is the lerp toward targetScale times the curve. Halfway through, with
		// targetScale 160 and a curve value of 1, the scale is about 80. Meanwhile the visual
		// turns one full circle about y.
		visualTransform.localScale = Vector3.Lerp(MINIMUM_VISUAL_SCALE, targetScale, lerpAmount) * curveValue;
		Vector3 rotation = Vector3.up * lerpAmount * FULL_CIRCLE;

		visualTransform.localEulerAngles = rotation;

		if(lerpAmount >= 1f)
		{
			updateDelegate = null;
			
			if(onFinishedDelegate != null)
			{
				onFinishedDelegate();
			}

			if(animationCompleteEvent != null)
			{
				animationCompleteEvent();
			}
		}
	}

	#endregion
}
