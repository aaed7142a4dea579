/*
 * Presents the two-button dialog. create instantiates the prefab under the dialog root, the
 * setters fill the title, description and button labels, and the UI_ methods turn button presses
 * into positiveEvent and negativeEvent. tweenIn scales the dialog up on open, and
 * tweenOutAndDestroy scales it down and then calls destroy. All text is shown uppercased, and a
 * button label that matches an atlas sprite name is shown as that sprite.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class ValvorioDialogUI : MonoBehaviour
{
    // --------------------------------------------------------------------------- 
    // Cached variable declarations
    // --------------------------------------------------------------------------- 
	[SerializeField] UIAtlas spriteAtlas;

    [SerializeField] UILabel titleLabel;

    [SerializeField] UILabel descriptionLabel;

	[SerializeField] ValvorioButton positiveButton;
	[SerializeField] ValvorioButton negativeButton;
	
	[SerializeField] UILabel positiveLabel;
    [SerializeField] UISprite positiveIcon;

	[SerializeField] UILabel negativeLabel;
    [SerializeField] UISprite negativeIcon;
    
    // --------------------------------------------------------------------------- 
    // Events
    // --------------------------------------------------------------------------- 

    public event Action positiveEvent;
	public event Action negativeEvent;

	// --------------------------------------------------------------------------- 
	// Factory
	// --------------------------------------------------------------------------- 

	public static ValvorioDialogUI create()
	{
		
		// Needs the prefab under Resources, and needs a ValvorioDialogUIRoot already awake;
		// otherwise getDialogRoot returns null here.
		GameObject dialogPrefab = Resources.Load<GameObject>("ValvorioDialog/ValvorioTwoButtonDialogUI");
		// AddChild places the new instance under the root's GameObject; the component is then read
		// from the instance's root object, so the prefab must carry it there.
		GameObject dialogInstance = NGUITools.AddChild(ValvorioDialogUIRoot.getDialogRoot().gameObject, dialogPrefab);

		return dialogInstance.GetComponent<ValvorioDialogUI>();
	}

    // --------------------------------------------------------------------------- 
    // Public Functions
    // --------------------------------------------------------------------------- 

    public void disableButton(ValvorioDialogButtonUI.DisableButtonOption _button)
    {
        // Switches the chosen button's background to its disabled look.
        switch (_button)
        {
            case ValvorioDialogButtonUI.DisableButtonOption.Positive:
                positiveButton.disable();
                break;
            case ValvorioDialogButtonUI.DisableButtonOption.Negative:
                negativeButton.disable();
                break;
        }
    }

    public void setDescriptionAlignment(NGUIText.Alignment _alignment)
    {
        descriptionLabel.alignment = _alignment;
    }
    public void tweenOutAndDestroy()
    {
        // Scales the child named TweenRoot when there is one, else the whole dialog.
        Transform tweenRoot = transform.FindChild("TweenRoot");
        GameObject tweenTarget = gameObject;
        if(tweenRoot != null)
        {
            tweenTarget = tweenRoot.gameObject;
        }
        TweenScale twn = UITweener.Begin<TweenScale>(tweenTarget, 0.2f);
        // Shrinks from full size to 0.001 over 0.2 seconds after a 0.1 second delay, about 0.3
        // seconds in all.
        twn.to = Vector3.one * 0.001f;
        twn.from = Vector3.one;
        twn.delay = 0.1f;
        twn.PlayForward();
        // When the tween ends it calls destroy by name on this object, so that method name has to
        // stay as it is.
        twn.eventReceiver = gameObject;
        twn.callWhenFinished = "destroy";
    }
	public void tweenIn(float duration = 0.3f)
	{
		Transform tweenRoot = transform.FindChild("TweenRoot");
		GameObject tweenTarget = gameObject;
		if(tweenRoot != null)
		{
			tweenTarget = tweenRoot.gameObject;
		}
		TweenScale twn = UITweener.Begin<TweenScale>(tweenTarget, duration);
		twn.from = Vector3.one * 0.001f;
		twn.to = Vector3.one;
		twn.PlayForward();
	}
    public void destroy()
    {
        // A null titleLabel marks the dialog as already destroyed, so a second call, such as the
        // tween finishing after a direct destroy, returns early.
        if(titleLabel == null)
        {
            return;
        }
        titleLabel = null;
        descriptionLabel = null;
        positiveLabel = null;
        negativeLabel = null;
        Destroy(gameObject);
    }


    // --------------------------------------------------------------------------- 
    // Properties
    // --------------------------------------------------------------------------- 

    public void setTitle(string _text)
    {
        // Invariant-culture uppercasing gives the same text on every device locale; null text
        // throws.
        titleLabel.text = _text.ToUpperInvariant();
    }
    public void setDescription(string _text)
    {
        descriptionLabel.text = _text.ToUpperInvariant();
    }
    public void setPositiveLabel(string _text)
    {
		positiveLabel.text = _text.ToUpperInvariant();

		// The raw text, not the uppercased one, is looked up as a sprite name. A match shows the
		// icon and hides the label; otherwise the label shows. The label text is set either way.
		UISpriteData foundSprite = spriteAtlas.GetSprite(_text);
		if (foundSprite != null)
		{
            NGUITools.SetActive(positiveIcon.gameObject, true);
            NGUITools.SetActive(positiveLabel.gameObject, false);

			positiveIcon.spriteName = _text;
		}
		else
		{
            NGUITools.SetActive(positiveIcon.gameObject, false);
            NGUITools.SetActive(positiveLabel.gameObject, true);
            
        }
    }
    public void setNegativeLabel(string _text)
    {
		negativeLabel.text = _text.ToUpperInvariant();

		UISpriteData foundSprite = spriteAtlas.GetSprite(_text);
		if (foundSprite != null)
		{
            NGUITools.SetActive(negativeIcon.gameObject, true);
            NGUITools.SetActive(negativeLabel.gameObject, false);

            negativeIcon.spriteName = _text;
		}
		else
		{
            NGUITools.SetActive(negativeIcon.gameObject, false);
            NGUITools.SetActive(negativeLabel.gameObject, true);
		}
    }


    // --------------------------------------------------------------------------- 
    // UI Hookup 
    // --------------------------------------------------------------------------- 
    
    public void UI_onPositivePress()
    {
        // With no subscriber a press does nothing.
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

}
