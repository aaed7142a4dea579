/*
 * Fades a palette-coloured background in when the player dies. initialize records a static
 * instance, the starting alpha and a PlayerDeath listener, and Update then steps the fade each
 * frame until it completes.
 */
using UnityEngine;

public class ValvorioTransparentBackground : ValvorioUIBackground
{
    private static ValvorioTransparentBackground Instance;

    [SerializeField] private AnimationCurve fadeInCurve;

    private float fadeInDuration;
    private float maxAlpha;
    private System.Action activeTween;
    private float tweenStartTime;
    private float tweenAmount;

    /// <summary>
    /// Requires initialize to have run first, since it works through the static Instance.
    /// </summary>
    public static void startFadeIn()
    {
        Instance.fadeInDuration = 1.7f;
        Instance.activeTween = Instance.fadeInTween;
        Instance.tweenStartTime = Time.time;
    }

    public void initialize()
    {
        Instance = this;
        maxAlpha = sprite.alpha;
        EventManager.StartListening(ValvorioEvent.PlayerDeath, startFadeIn);
    }

    private void Update()
    {
        if (activeTween != null)
        {
            activeTween();
        }
    }

    private void OnDestroy()
    {
        EventManager.StopListening(ValvorioEvent.PlayerDeath, startFadeIn);
    }

    private void fadeInTween()
    {
        // With the 1.7 s duration, 0.85 s after startFadeIn gives 0.5, so alpha becomes maxAlpha
        // times the curve's value at 0.5.
        tweenAmount = tweenAmountFromTime(fadeInDuration);
        sprite.alpha = maxAlpha * fadeInCurve.Evaluate(tweenAmount);

        if (tweenAmount >= 1.0f)
        {
            activeTween = null;
        }
    }

    private float tweenAmountFromTime(float _duration)
    {
        float elapsed = Time.time - tweenStartTime;
        if (elapsed >= _duration)
        {
            return 1.0f;
        }

        return (elapsed / _duration);
    }

    protected override void themeSetup(ColorPalette _palette)
    {
        // maxAlpha follows the palette colour's alpha, so the fade ends at the theme's opacity.
        // Unlike the base class, this override does not check ignoreThemeColor.
        sprite.color = _palette.transparentBackground;
        maxAlpha = sprite.alpha;
    }
}
