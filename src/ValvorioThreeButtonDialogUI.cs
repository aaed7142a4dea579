/*
 * Drives the prefab for a three-button dialog. create loads it under the shared dialog root, the
 * setters fill the title, description and button faces, and the UI_on*Press methods forward button
 * presses as events. tweenIn scales the dialog up from near zero, and tweenOutAndDestroy scales it
 * down and then calls destroy when the tween ends.
 */
using UnityEngine;

public class ValvorioThreeButtonDialogUI : MonoBehaviour
{
    private const string TWEEN_ROOT_NAME = "TweenRoot";

    public event System.Action positiveEvent;
    public event System.Action negativeEvent;
    public event System.Action cancelEvent;

    [SerializeField] private UIAtlas spriteAtlas;
    [SerializeField] private UILabel titleLabel;
    [SerializeField] private UILabel descriptionLabel;

    [SerializeField] private ValvorioButton positiveButtonA;
    [SerializeField] private ValvorioButton negativeButtonA;
    [SerializeField] private ValvorioButton cancelButtonA;

    [SerializeField] private UILabel positiveLabel;
    [SerializeField] private UISprite positiveIcon;

    [SerializeField] private UILabel negativeLabel;
    [SerializeField] private UISprite negativeIcon;

    [SerializeField] private UILabel cancelLabel;
    [SerializeField] private UISprite cancelIcon;

    public static ValvorioThreeButtonDialogUI create()
    {
        GameObject prefab = Resources.Load<GameObject>("ValvorioDialog/ValvorioThreeButtonDialogUI");
        // NGUITools.AddChild instantiates the prefab as a child of the dialog root.
        GameObject instance = NGUITools.AddChild(ValvorioDialogUIRoot.getDialogRoot().gameObject, prefab);
        return instance.GetComponent<ValvorioThreeButtonDialogUI>();
    }

    public void disableButton(ValvorioDialogButtonUI.DisableButtonOption _button)
    {
        // Only Positive and Negative are handled; any other option leaves the buttons unchanged.
        switch (_button)
        {
            case ValvorioDialogButtonUI.DisableButtonOption.Positive:
                positiveButtonA.disable();
                break;
            case ValvorioDialogButtonUI.DisableButtonOption.Negative:
                negativeButtonA.disable();
                break;
        }
    }

    public void setDescriptionAlignment(NGUIText.Alignment _alignment)
    {
        descriptionLabel.alignment = _alignment;
    }

    public void tweenOutAndDestroy()
    {
        // Tweens the TweenRoot child when there is one, and otherwise the whole dialog object.
        Transform tweenRoot = transform.FindChild(TWEEN_ROOT_NAME);
        GameObject tweenTarget = gameObject;

        if (tweenRoot != null)
        {
            tweenTarget = tweenRoot.gameObject;
        }

        // Waits 0.1 s and then shrinks to 0.001 scale over 0.2 s, so the dialog stays in the scene
        // for about 0.3 s.
        TweenScale ts = UITweener.Begin<TweenScale>(tweenTarget, 0.2f);
        ts.to = Vector3.one * 0.001f;
        ts.from = Vector3.one;
        ts.delay = 0.1f;
        ts.PlayForward();

        // When the tween finishes, NGUI sends "destroy" to this object, which calls destroy below.
        ts.eventReceiver = gameObject;
        ts.callWhenFinished = "destroy";
    }

    public void tweenIn(float _duration = 0.3f)
    {
        Transform tweenRoot = transform.FindChild(TWEEN_ROOT_NAME);
        GameObject tweenTarget = gameObject;

        if (tweenRoot != null)
        {
            tweenTarget = tweenRoot.gameObject;
        }

        TweenScale ts = UITweener.Begin<TweenScale>(tweenTarget, _duration);
        // Starts at 0.001 scale rather than zero and grows to full size over _duration seconds.
        ts.from = Vector3.one * 0.001f;
        ts.to = Vector3.one;
        ts.PlayForward();
    }

    public void destroy()
    {
        // A null titleLabel marks an instance that is already destroyed, so a second call does
        // nothing.
        if (titleLabel == null)
        {
            // Already destroyed.
            return;
        }

        titleLabel = null;
        descriptionLabel = null;

        positiveLabel = null;
        negativeLabel = null;
        cancelLabel = null;

        Destroy(gameObject);
    }

    public void setTitle(string _text)
    {
        // Title and description text are shown in upper case.
        titleLabel.text = _text.ToUpperInvariant();
    }

    public void setDescription(string _text)
    {
        descriptionLabel.text = _text.ToUpperInvariant();
    }

    public void setPositiveLabel(string _text)
    {
        setLabel(_text, positiveLabel, positiveIcon);
    }

    public void setNegativeLabel(string _text)
    {
        setLabel(_text, negativeLabel, negativeIcon);
    }

    public void setCancelLabel(string _text)
    {
        setLabel(_text, cancelLabel, cancelIcon);
    }

    public void setLabel(string _text, UILabel _label, UISprite _sprite)
    {
        _label.text = _text.ToUpperInvariant();

        // The raw text, not the upper-case copy, is looked up as a sprite name. If the atlas has
        // it, the icon shows and the label hides; otherwise the label shows. The label text is set
        // in both cases.
        UISpriteData foundSprite = spriteAtlas.GetSprite(_text);
        if (foundSprite != null)
        {
            NGUITools.SetActive(_sprite.gameObject, true);
            NGUITools.SetActive(_label.gameObject, false);
            _sprite.spriteName = _text;
        }
        else
        {
            NGUITools.SetActive(_sprite.gameObject, false);
            NGUITools.SetActive(_label.gameObject, true);
        }
    }

    /// <summary>
    /// Each press method raises its event only when the event has subscribers.
    /// </summary>
    public void UI_onPositivePress()
    {
        if (positiveEvent != null)
        {
            positiveEvent();
        }
    }

    public void UI_onNegativePress()
    {
        if (negativeEvent != null)
        {
            negativeEvent();
        }
    }

    public void UI_onCancelPress()
    {
        if (cancelEvent != null)
        {
            cancelEvent();
        }
    }
}
