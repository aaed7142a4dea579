/*
 * Shows a short message that scales in, stays briefly and then hides itself, driven by static
 * calls on the instance registered in Awake. Initialize instantiates the prefab under the scene's
 * UIRoot. Awake then builds an unscaled scale tween and a timer, and Start hides the object. Each
 * slamIn restarts the tween; when the tween finishes, the timer hides the text after the pending
 * delay.
 */
using UnityEngine;

public class EffectText : MonoBehaviour {
	private const float DEFAULT_DISABLE_DELAY = 1;
	private static EffectText Instance;
	public UILabel m_label;
	private TweenScale scaleTween;
	private Timer myTimer;

	private float tweenDuration = 0.5f;
	private float disableDelay = DEFAULT_DISABLE_DELAY;

	public static void Initialize() {
		UIRoot uiRoot = (UIRoot)FindObjectOfType(typeof(UIRoot));
		GameObject myGo = ResourcesHelper.LoadAndInstantiate("EffectText");
		myGo.transform.parent = uiRoot.transform;
		myGo.transform.localScale = Vector3.one;
	}

	public static void slamIn(string _text) {
		Instance.show(_text);
	}

	public static void slamIn(string _text, float _nextDelay) {
		// The custom delay applies to this showing only, because OnTweenComplete resets it to the
		// one-second default after using it.
		Instance.disableDelay = _nextDelay;
		Instance.show(_text);
	}

	public static void hideAndPause() {
		Instance.DisableText();
	}

	public static void showAndResume() {
		NGUITools.SetActive(Instance.gameObject, true);
		Instance.m_label.enabled = true;
	}


	// Instance methods
	private void Awake() {
		Instance = this;

		scaleTween = gameObject.AddComponent<TweenScale>();
		scaleTween.from = Vector3.one * 0.001f;
		scaleTween.to = Vector3.one;
		scaleTween.duration = tweenDuration;
		scaleTween.animationCurve = ValvorioCurves.getCurve(ValvorioCurves.ValvorioCurve.slamIn);
		scaleTween.ignoreTimeScale = true;
		EventDelegate.Add(scaleTween.onFinished, OnTweenComplete);

		myTimer = Timer.create();
		myTimer.ignoreTimeScale = true;
		myTimer.globallyPauseable = true;
	}


	private void Start() {
		DisableText();
	}


	private void OnDestroy() {
		if(myTimer != null) {
			myTimer.resetClear();
		}
		EventDelegate.Remove(scaleTween.onFinished, OnTweenComplete);
	}


	private void show(string _text) {
		NGUITools.SetActive(gameObject, true);
		// Clears any pending hide from an earlier message, so that hide cannot cut this message
		// short.
		myTimer.resetClear();

		m_label.text = _text;
		m_label.enabled = true;

		playTween();
	}


	private void playTween() {
		scaleTween.ResetToBeginning();
		scaleTween.PlayForward();
	}


	public void OnTweenComplete() {
		myTimer.resetClear();
		myTimer.setTimer(disableDelay, DisableText, false);
		disableDelay = DEFAULT_DISABLE_DELAY;
	}


	private void DisableText() {
		NGUITools.SetActive(gameObject, false);
	}
}
