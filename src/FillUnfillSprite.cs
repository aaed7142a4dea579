using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Screen transition: a sprite wipe covers the screen, fullHiddenEvent fires, then the wipe
/// reverses. The input blocker is active for the whole sequence.
/// </summary>
public class FillUnfillSprite : MonoBehaviour {
	[SerializeField]
	private GameObject inputBlocker;

	[Header("Visual effect")]
	[SerializeField]
	private UISprite sprite;
	[SerializeField]
	private float increment = 0.1f;

	public static event Action fullHiddenEvent;

	private void OnEnable() {
		EventManager.StartListening(ValvorioEvent.InitiateStateChange, onPreStateChange);
	}


	/// <summary>
	/// Disabling stops the wipe mid-way, so the sprite and blocker are reset to avoid leaving the
	/// screen covered.
	/// </summary>
	private void OnDisable() {
		StopAllCoroutines();
		sprite.fillAmount = 0;

		EventManager.StopListening(ValvorioEvent.InitiateStateChange, onPreStateChange);
		if(inputBlocker != null) {
			NGUITools.SetActive(inputBlocker, false);
		}
	}

	private void onPreStateChange() {
		StopAllCoroutines();

		StartCoroutine( fill(null) );
	}

	private IEnumerator fill(WaitForSeconds _delay = null) {
		if(_delay != null) {
			yield return _delay;
		}

		AudioManager.playEffect(AudioID.TransitionIn);

		if(inputBlocker != null) {
			NGUITools.SetActive(inputBlocker, true);
		}

		sprite.fillAmount = 0;
		// The wipe direction flips on each fill and each unfill, so the reveal sweeps away where
		// the cover ended.
		sprite.invert = !sprite.invert;

		// The increment is per frame, so the speed depends on frame rate; with 0.1 it takes about
		// ten frames.
		while(sprite.fillAmount < 1) {
			yield return null;
			sprite.fillAmount += increment;
		}
		sprite.fillAmount = 1;

		// Going from the interstitial ad to the pre-game menu, the unfill starts at once with its own
		// delay and the event fires without the mini wait.
		if( (ValvorioGame.Instance.currentState.id == GameStateID.InterstitialAdState) && (ValvorioGame.Instance.nextState.id == GameStateID.PreGame)) {
			// Shorter wait time, used on switcharoo between interstitial ad and pre-game menu
			StartCoroutine( unfillInverted(ValvorioYielders.waitSecondsLogo) );
		}
		else {
			// Default mini-wait during transition
			yield return ValvorioYielders.waitSecondsMini;

			StartCoroutine( unfillInverted(null) );
		}
		// Fires after the unfill coroutine has been started, while the screen is still fully
		// covered.
		if(fullHiddenEvent != null) {
			fullHiddenEvent.Invoke();
		}
	}

	private IEnumerator unfillInverted(WaitForSeconds _delay = null) {
		if(_delay != null) {
			yield return _delay;
		}

		AudioManager.playEffect(AudioID.TransitionOut);

		sprite.fillAmount = 1;
		sprite.invert = !sprite.invert;

		while(sprite.fillAmount > 0) {
			yield return null;
			sprite.fillAmount -= increment;
		}
		sprite.fillAmount = 0;

		if(inputBlocker != null) {
			NGUITools.SetActive(inputBlocker, false);
		}
	}
}
