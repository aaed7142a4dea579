/*
 * Presents the one-button notice. create instantiates its prefab under the dialog root, the
 * setters fill the title, description and button, and UI_onPositivePress turns the press into
 * positiveEvent. tweenIn scales the notice up on open, and tweenOutAndDestroy scales it down and
 * then calls destroy, which returns early on a second call.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class ValvorioOneButtonDialogUI : MonoBehaviour
{
    // --------------------------------------------------------------------------- 
    // Cached variable declarations
    // --------------------------------------------------------------------------- 

    [SerializeField] UILabel titleLabel;

    [SerializeField] UILabel descriptionLabel;

    [SerializeField] UILabel buttonLabel;
    [SerializeField] UISprite buttonIcon;
	[SerializeField] UIAtlas spriteAtlas;

    // --------------------------------------------------------------------------- 
    // Events
    // --------------------------------------------------------------------------- 

    public event Action positiveEvent;
    
    // --------------------------------------------------------------------------- 
    // Factory
    // --------------------------------------------------------------------------- 

    public static ValvorioOneButtonDialogUI create()
    {

        // Needs the prefab under Resources and an awake ValvorioDialogUIRoot; without the root,
        // getDialogRoot returns null and the next line throws.
        GameObject dialogPrefab = Resources.Load<GameObject>("ValvorioDialog/ValvorioOneButtonDialogUI");
        GameObject dialogInstance = NGUITools.AddChild(ValvorioDialogUIRoot.getDialogRoot().gameObject, dialogPrefab);

        ValvorioOneButtonDialogUI dialogUI = dialogInstance.GetComponent<ValvorioOneButtonDialogUI>();
        // The instance gets this fixed name in the hierarchy.
        dialogInstance.name = "ValvorioOneButtonDialogUI";
        return dialogUI;
    }

    // --------------------------------------------------------------------------- 
    // Public Functions
    // --------------------------------------------------------------------------- 
    public void tweenOutAndDestroy()
    {
        // Scales the TweenRoot child when present, else the whole dialog, from full size down to
        // 0.001 over 0.2 seconds after a 0.1 second delay.
        Transform tweenRoot = transform.FindChild("TweenRoot");
        GameObject tweenTarget = gameObject;
        if (tweenRoot != null)
        {
            tweenTarget = tweenRoot.gameObject;
        }
        TweenScale twn = UITweener.Begin<TweenScale>(tweenTarget, 0.2f);
        twn.to = Vector3.one * 0.001f;
        twn.from = Vector3.one;
        twn.delay = 0.1f;
        twn.PlayForward();
        // On finish the tween calls destroy by name on this object, so renaming that method would
        // leave the dialog in place.
        twn.eventReceiver = gameObject;
        twn.callWhenFinished = "destroy";
    }
    public void tweenIn(float duration = 0.3f)
    {
        Transform tweenRoot = transform.FindChild("TweenRoot");
        GameObject tweenTarget = gameObject;
        if (tweenRoot != null)
        {
            tweenTarget = tweenRoot.gameObject;
        }
        // Grows from 0.001 to full size over duration seconds, 0.3 by default.
        TweenScale twn = UITweener.Begin<TweenScale>(tweenTarget, duration);
        twn.from = Vector3.one * 0.001f;
        twn.to = Vector3.one;
        twn.PlayForward();
    }
    public void destroy()
    {
        // titleLabel is null after the first call, so a repeated call returns before destroying
        // again.
        if (titleLabel == null)
        {
            return;
        }
        titleLabel = null;
        descriptionLabel = null;
        buttonLabel = null;
        Destroy(gameObject);
    }


    // --------------------------------------------------------------------------- 
    // Properties
    // --------------------------------------------------------------------------- 

    public void setTitle(string _text)
    {
        titleLabel.text = _text.ToUpperInvariant();
    }
    public void setDescription(string _text)
    {
        descriptionLabel.text = _text.ToUpperInvariant();
    }
    public void setButtonLabel(string _text)
    {
        buttonLabel.text = _text.ToUpperInvariant();

        // The raw text is looked up as a sprite name: a match shows that sprite and hides the
        // label, otherwise the uppercased text shows. The label text is set either way.
        UISpriteData foundSprite = spriteAtlas.GetSprite(_text);
        if (foundSprite != null)
        {
            NGUITools.SetActive(buttonIcon.gameObject, true);
            NGUITools.SetActive(buttonLabel.gameObject, false);

            buttonIcon.spriteName = _text;
        }
        else
        {
            NGUITools.SetActive(buttonIcon.gameObject, false);
            NGUITools.SetActive(buttonLabel.gameObject, true);
        }
    }
    

    // --------------------------------------------------------------------------- 
    // UI Hookup 
    // --------------------------------------------------------------------------- 

    public void UI_onPositivePress()
    {
        // With no subscriber the press does nothing.
        if (positiveEvent != null)
        {
            positiveEvent();
        }
    }

    
}
