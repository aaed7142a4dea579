/*
 * Fills a sprite from empty to full over a given number of unscaled seconds, so the fill keeps
 * running when the time scale changes or is zero.
 */
using UnityEngine;
using System.Collections;

public class FillSpriteByTime : MonoBehaviour {
	[SerializeField]
	private UISprite filledSprite;

	private float fillAmount;

	// Public logic
	public void show() {
		NGUITools.SetActive(gameObject, true);
	}


	public void hide() {
		NGUITools.SetActive(gameObject, false);
	}


	public void restart(float _duration) {
		StopAllCoroutines();

		fillAmount = 0;
		filledSprite.fillAmount = fillAmount;

		StartCoroutine(fillEnumerator(_duration));
	}


	public void stop() {
		StopAllCoroutines();
	}


	// Coroutines
	private IEnumerator fillEnumerator(float _totalDuration) {
		float durationLeft = _totalDuration;

		while(durationLeft > 0) {
			durationLeft -= Time.unscaledDeltaTime;
			// Example: with 2 seconds in total and 0.5 left, the fill is 0.75. The last frame can
			// overshoot past 1, so the fill is set to exactly 1 after the loop.
			fillAmount = 1 - durationLeft / _totalDuration;
			filledSprite.fillAmount = fillAmount;
			yield return null;
		}
		fillAmount = 1;
		filledSprite.fillAmount = fillAmount;
	}
}
