/*
 * Shows a fill sprite while a PressAndHoldButton is held and mirrors its progress. The sprite
 * starts hidden, and LateUpdate copies pressedValue after the button's Update has advanced it for
 * the frame.
 */
using UnityEngine;

public class PressEffect : MonoBehaviour {
	[SerializeField]
	private UISprite effectSprite;
	[SerializeField]
	private PressAndHoldButton button;


	private void Awake() {
		button.pressStartedEvent -= show;
		button.pressStartedEvent += show;

		button.pressEndedEvent -= hide;
		button.pressEndedEvent += hide;

		hide();
	}


	private void LateUpdate() {
		effectSprite.fillAmount = button.pressedValue;
	}


	private void OnDestroy() {
		button.pressStartedEvent -= show;
		button.pressEndedEvent -= hide;
	}


	private void hide() {
		NGUITools.SetActive(effectSprite.gameObject, false);
	}


	private void show() {
		NGUITools.SetActive(effectSprite.gameObject, true);
	}
}
