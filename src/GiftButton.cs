/*
 * Runs a tap-to-open gift. Each tap before requiredTaps replays a short random shake. The tap that
 * reaches requiredTaps plays an explosion scale, grants coins, shows the amount scaling in and
 * reveals the play button. Every animation is an updateDelegate run from Update against
 * tweenStartTime, so starting one replaces whatever was running. viewType chooses which game
 * state's enter event resets the button and where the coins come from. reset restores the unopened
 * look.
 */
using UnityEngine;
using System;

/// <summary>
/// Class responsible for the gift button animation, found in the gift scene.
/// </summary>
public class GiftButton : MonoBehaviour 
{
	#region Events

	public static event Action<bool> backButtonVisibilityChanged;

	#endregion

	#region Inspector variables

	[SerializeField] private CoinViewType viewType;

	[Header("Shake tween")]
	[SerializeField] private UISprite giftSprite;
	[SerializeField] private Transform myTransform;
	[SerializeField] private int requiredTaps = 5;
	[SerializeField] private AnimationCurve shakeCurve;
	[SerializeField] private float shakeDuration = 0.3f;
	[SerializeField] private float shakeDirectionMax = 10f;

	[Header("Explosion tween")]
	[SerializeField] private ParticleSystem explosionParticleSystem;
	[SerializeField] private AnimationCurve explosionCurve;
	[SerializeField] private float explosionDuration = 0.8f;

	[Header("Secondary visuals")]
	[SerializeField] private ValvorioLabel coinAmountLabel;
	[SerializeField] private ValvorioLabel nextGiftTimeLabel;
	[SerializeField] private GameObject coinAmountContainer;
	[SerializeField] private GameObject playButtonObject;
	[SerializeField] private ValvorioLabel tapToOpenLabel;
	
	[Header("Scale tween")]
	[SerializeField] private AnimationCurve labelScaleInCurve;
	[SerializeField] private float labelScaleInDuration = 0.3f;

	#endregion

	#region Private properties

	private System.Action updateDelegate;
	private float tweenStartTime;
	private float tweenAmount;
	private int tapCount;
	private bool isExploded;
	private DateTimer freeGiftTimer;

	#endregion

	#region Mono Behaviour Methods

	void Reset()
	{
		myTransform = transform;
		giftSprite = GetComponent<UISprite>();
	}

	void Awake()
	{
		if(viewType == CoinViewType.FreeGift)
		{
			// Only the free gift view reads the timer, to show when the next gift is due.
			freeGiftTimer = PlayerGameData.activeInstance.freeGiftTimer;
			GameState.freeGiftState.enterStateEvent -= reset;
			GameState.freeGiftState.enterStateEvent += reset;
		}
		else
		{
			GameState.earnCoinState.enterStateEvent -= reset;
			GameState.earnCoinState.enterStateEvent += reset;
		}

		reset();
	}

	void OnDestroy()
	{
		if(viewType == CoinViewType.FreeGift)
		{
			GameState.freeGiftState.enterStateEvent -= reset;
		}
		else
		{
			GameState.earnCoinState.enterStateEvent -= reset;
		}
	}
	
	void Update()
	{
		if(updateDelegate != null)
		{
			updateDelegate();
		}
	}

	#endregion

	#region Public methods

	/// <summary>
	/// Callback from the UI button object
	/// </summary>
	public void UI_onTap()
	{
		// Once exploded, taps are ignored until the next reset.
		if(isExploded)
		{
			return;
		}

		tapCount++;

		// With requiredTaps 5, taps one to four shake and the fifth explodes.
		if(tapCount >= requiredTaps)
		{
			isExploded = true;
			tapToOpenLabel.label.enabled = false;
			tweenStartTime = Time.time;
			updateDelegate = explodeTween;
		}
		else
		{
			// A new tap restarts the shake from its beginning, even if one is still playing.
			tweenStartTime = Time.time;
			updateDelegate = shakeTween;
		}
	}
	
	#endregion

	#region Private methods

	private void setBackButtonVisibility(bool _isVisible)
	{
		playButtonObject.SetActive(_isVisible);

		// Listeners can mirror the play button's visibility, for example a back button elsewhere.
		if(backButtonVisibilityChanged != null)
		{
			backButtonVisibilityChanged(_isVisible);
		}
	}

	private void reset()
	{
		isExploded = false;
		tapCount = 0;
		myTransform.localPosition = Vector3.zero;
		myTransform.localScale = Vector3.one;
		giftSprite.enabled = true;
		coinAmountContainer.SetActive(false);
		// The amount label is reset to unit scale; its scale-in curve sets it again after the next
		// explosion.
		coinAmountLabel.transform.localScale = Vector3.one;

		
		if(viewType == CoinViewType.FreeGift)
		{
			nextGiftTimeLabel.label.enabled = false;
		}

		tapToOpenLabel.label.enabled = true;

		setBackButtonVisibility(false);
		// Stopping, clearing and rewinding the particles means the next opening starts with no
		// particles left over.
		explosionParticleSystem.Stop();
		explosionParticleSystem.Clear();
		explosionParticleSystem.time = 0f;
	}

	private void shakeTween()
	{
		tweenAmount = tweenAmountFromTime(shakeDuration);
		// A new random offset between 0 and shakeDirectionMax on each axis is taken every frame,
		// scaled by the curve. The tap label gets the opposite offset.
		float xOffset = UnityEngine.Random.Range(0f, shakeDirectionMax);
		float yOffset = UnityEngine.Random.Range(0f, shakeDirectionMax);
		Vector3 shakeOffset = new Vector3(xOffset, yOffset, 0f) * shakeCurve.Evaluate(tweenAmount);
		myTransform.localPosition = shakeOffset;
		tapToOpenLabel.transform.localPosition = shakeOffset * -1;

		if(tweenAmount >= 1f)
		{
			updateDelegate = null;
		}
	}

	void explodeTween ()
	{
		tweenAmount = tweenAmountFromTime(explosionDuration);
		Vector3 scaleVector = Vector3.one * explosionCurve.Evaluate(tweenAmount);
		myTransform.localScale = scaleVector;

		if(tweenAmount >= 1f)
		{
			// The particles, sound and reward run only on the frame the explosion tween reaches 1.
			explosionParticleSystem.Play();
			AudioManager.playEffect(AudioID.Explosion);

			int incrementAmount;

			if(viewType == CoinViewType.FreeGift)
			{
				// The amount returned by the grant is the number shown on the coin label.
				incrementAmount = GameState.freeGiftState.giveGift();
				nextGiftTimeLabel.label.enabled = true;
			
				// Uses the same hours-or-minutes threshold as the timer wait label.
				if(freeGiftTimer.minutesRemaining >= DateTimer.MINUTE_OR_HOUR_DISPLAY_TRESHOLD_MINUTES)
				{
					nextGiftTimeLabel.setText("FREE GIFT IN " + freeGiftTimer.hoursRemaining + "H");
				}
				else
				{
					nextGiftTimeLabel.setText("FREE GIFT IN " + freeGiftTimer.minutesRemaining + "M");
				}
			}
			else
			{
				incrementAmount = CoinWallet.giveEarnFromAdCoins();
			}

			giftSprite.enabled = false;
			coinAmountLabel.setText(incrementAmount.ToString());
			coinAmountContainer.SetActive(true);
			setBackButtonVisibility(true);
			tweenStartTime = Time.time;
			updateDelegate = labelScaleInTween;
		}
	}

	private void labelScaleInTween()
	{
		tweenAmount = tweenAmountFromTime(labelScaleInDuration);
		coinAmountLabel.transform.localScale = Vector3.one * labelScaleInCurve.Evaluate(tweenAmount);

		if(tweenAmount >= 1f)
		{
			updateDelegate = null;
		}
	}
	
	private float tweenAmountFromTime(float _duration)
	{
		float secondsElapsed = Time.time - tweenStartTime;

		// Clamps to 1, and a zero duration finishes on the first frame.
		if(secondsElapsed >= _duration)
		{
			return 1f;
		}

		return secondsElapsed / _duration;
	}

	#endregion
}
