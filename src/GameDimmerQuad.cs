/*
 * Fades a full-screen quad up to the alpha of the palette's transparentBackground after the player
 * dies. initialize registers the instance and subscribes to PlayerDeath and to palette changes.
 * startFadeIn then sets a tween that Update runs each frame until it completes. The color goes
 * into the shared material, so every renderer that uses that material changes too.
 */
using UnityEngine;

public class GameDimmerQuad : MonoBehaviour {
	private static GameDimmerQuad Instance;
	[SerializeField]
	private AnimationCurve fadeInCurve;
	[SerializeField]
	private MeshRenderer myRenderer;

	private float fadeInDuration;
	private float maxAlpha;
	private System.Action activeTween;

	private float tweenStartTime;
	private float tweenAmount;
	private Color color;


	public static void startFadeIn() {
		Instance.fadeInDuration = 1.7f;
		Instance.activeTween = Instance.fadeInTween;
		Instance.tweenStartTime = Time.time;
	}


	[ContextMenu("Init")]
	public void initialize() {
		Instance = this;

		color = ThemeManager.currentPalette.transparentBackground;
		maxAlpha = color.a;
		myRenderer.sharedMaterial.SetColor("_Color", color);
		EventManager.StartListening(ValvorioEvent.PlayerDeath, startFadeIn);

		ThemeManager.paletteChangedEvent -= themeSetup;
		ThemeManager.paletteChangedEvent += themeSetup;
		themeSetup(ThemeManager.currentPalette);
	}

	private void Reset() {
		myRenderer = GetComponent<MeshRenderer>();
	}


	private void OnDestroy() {
		ThemeManager.paletteChangedEvent -= themeSetup;
	}


	private void Update() {
		if(activeTween != null) {
			activeTween();
		}
	}


	private void fadeInTween() {
		tweenAmount = tweenAmountFromTime(fadeInDuration);

		// The curve output scales maxAlpha. For example, maxAlpha 0.6 with a curve value of 0.5
		// gives an alpha of 0.3.
		color.a = maxAlpha * fadeInCurve.Evaluate(tweenAmount);
		myRenderer.sharedMaterial.SetColor("_Color", color);

		if(tweenAmount >= 1) {
			activeTween = null;
		}
	}


	private float tweenAmountFromTime(float _duration) {
		float timeDelta = Time.time - tweenStartTime;

		// Clamps to 1, so the tween reaches its end value and stops on the frame the duration runs
		// out.
		if(timeDelta >= _duration) {
			return 1;
		}
		else {
			return timeDelta / _duration;
		}
	}


	private void themeSetup(ColorPalette _palette) {
		color = _palette.transparentBackground;
		maxAlpha = color.a;
		myRenderer.sharedMaterial.SetColor("_Color", color);
	}
}
