// Stand-in for NGUI's tween kinds TweenAlpha, TweenColor, TweenScale and TweenPosition (the NGUI library is not
// rebuilt): each applies its value between from and to; alpha and colour go to the widget on the object (or
// under it), scale and position to the object's local transform.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Apply(float t)
    {
        UIWidget widget = GetComponent<UIWidget>() ?? GetComponentInChildren<UIWidget>();
        if (widget != null) widget.alpha = from + (to - from) * t;
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void Apply(float t)
    {
        UIWidget widget = GetComponent<UIWidget>() ?? GetComponentInChildren<UIWidget>();
        if (widget != null) widget.color = from + (to - from) * t;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Apply(float t)
    {
        transform.localScale = from + (to - from) * t;
    }

    /// <summary>Tweens the object's local scale from where it is to the given scale (at once when duration is 0).</summary>
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = Begin<TweenScale>(go, duration);
        tween.from = go.transform.localScale;
        tween.to = scale;
        tween.EndAtOnceIfInstant();
        return tween;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Apply(float t)
    {
        transform.localPosition = from + (to - from) * t;
    }

    /// <summary>Tweens the object's local position from where it is to the given position (at once when duration is 0).</summary>
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Begin<TweenPosition>(go, duration);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        tween.EndAtOnceIfInstant();
        return tween;
    }
}
