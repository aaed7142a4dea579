// Stand-in for NGUI's UITweener (the NGUI library is not rebuilt): a component that moves a factor from 0 to 1
// (or back) over its duration in frame time, from its Update, after its delay, scaled or not by Time.timeScale,
// eased by its method and its animation curve, and applies the value its kind tweens. A Once tween that reaches
// its end disables itself and calls its onFinished delegates, then callWhenFinished on eventReceiver.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop }

    public enum Method { Linear, BounceOut }

    public Style style = Style.Once;

    public Method method = Method.Linear;

    public AnimationCurve animationCurve = DefaultCurve();

    public float duration = 1f;

    public float delay;

    public bool ignoreTimeScale;

    public List<EventDelegate> onFinished = new List<EventDelegate>();

    public GameObject eventReceiver;

    public string callWhenFinished;

    float factor;
    float direction = 1f;
    bool delayStarted;
    float startTime;

    static AnimationCurve DefaultCurve() { return AnimationCurve.Linear(0f, 0f, 1f, 1f); }

    void Update()
    {
        float now = ignoreTimeScale ? Time.unscaledTime : Time.time;
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!delayStarted)
        {
            delayStarted = true;
            startTime = now + delay;
        }
        if (now < startTime) return;

        factor += duration > 0f ? direction * delta / duration : direction;
        bool finished = false;
        if (style == Style.Loop)
        {
            factor -= Mathf.Floor(factor);
        }
        else if (factor >= 1f || factor <= 0f)
        {
            factor = Mathf.Clamp01(factor);
            finished = true;
        }
        Sample(factor);
        if (finished) Finish();
    }

    void Finish()
    {
        enabled = false;
        EventDelegate.Execute(onFinished);
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Applies the tween at the factor (0 is the start, 1 the end), eased by method and animationCurve.</summary>
    protected void Sample(float at)
    {
        float t = Mathf.Clamp01(at);
        if (method == Method.BounceOut) t = BounceOut(t);
        if (animationCurve != null) t = animationCurve.Evaluate(t);
        Apply(t);
    }

    /// <summary>Applies the kind's value at t (0 is from, 1 is to; an animation curve may go past either).</summary>
    protected abstract void Apply(float t);

    static float BounceOut(float t)
    {
        const float k = 7.5625f;
        if (t < 1f / 2.75f) return k * t * t;
        if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return k * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return k * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return k * t * t + 0.984375f;
    }

    public void PlayForward() { Play(1f); }

    public void PlayReverse() { Play(-1f); }

    void Play(float dir)
    {
        direction = dir;
        enabled = true;
    }

    /// <summary>Goes back to the start of the current direction (and waits the delay again).</summary>
    public void ResetToBeginning()
    {
        delayStarted = false;
        factor = direction > 0f ? 0f : 1f;
        Sample(factor);
    }

    public void AddOnFinished(EventDelegate.Callback callback) { EventDelegate.Add(onFinished, callback); }

    /// <summary>A tween begun with no duration lands on its end value at once and stays off.</summary>
    protected void EndAtOnceIfInstant()
    {
        if (duration > 0f) return;
        Sample(1f);
        enabled = false;
    }

    /// <summary>Gets or adds the tween of that kind on the object and starts it afresh, forwards, once, over the duration.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>();
        if (tween == null) tween = go.AddComponent<T>();
        tween.delayStarted = false;
        tween.factor = 0f;
        tween.direction = 1f;
        tween.duration = duration;
        tween.delay = 0f;
        tween.style = Style.Once;
        tween.method = Method.Linear;
        tween.animationCurve = DefaultCurve();
        tween.eventReceiver = null;
        tween.callWhenFinished = null;
        tween.enabled = true;
        return tween;
    }
}
