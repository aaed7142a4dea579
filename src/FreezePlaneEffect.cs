/*
 * Fades a UI texture in when freeze time starts and out when it ends, using a one-second alpha
 * tween that ignores time scale. The tween runs from 1 to 0, so fading in plays it in reverse.
 * OnComplete hides the texture only when alpha ends below 0.9, which is after a fade out.
 */
using UnityEngine;

public class FreezePlaneEffect : MonoBehaviour {

    [SerializeField] private  TweenAlpha alphaTween;
    [SerializeField] private UITexture m_texture;

	// Use this for initialization
	void Awake () {
        alphaTween.from = 1.0f;
        alphaTween.to = 0.0f;
        alphaTween.duration = 1f;
        alphaTween.ignoreTimeScale = true;
        alphaTween.AddOnFinished ( new EventDelegate.Callback (OnComplete));
        PowerupFreeze.FreezeTimeStarted += tweenIn;
        PowerupFreeze.FreezeTimeEnded += tweenOut;
    }

	void tweenIn() {
		if (!m_texture.enabled) {
			m_texture.enabled = true;
			m_texture.alpha = 0;
			alphaTween.PlayReverse ();
		}
    }

	void tweenOut() {
		if (m_texture.enabled) {
			alphaTween.PlayForward ();
		}
	}

    void OnComplete ()
    {
		if (m_texture.alpha < 0.9f) {
			m_texture.enabled = false;
		}
    }

	void OnDestroy() {
		PowerupFreeze.FreezeTimeStarted -= tweenIn;
		PowerupFreeze.FreezeTimeEnded -= tweenOut;
	}
}
