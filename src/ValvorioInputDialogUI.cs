/*
 * Presents the text-entry dialog. create instantiates its prefab under the dialog root, the
 * setters fill the title, description and button labels in uppercase, getCurrentInput returns the
 * typed text, and the UI_ methods turn button presses into positiveEvent and negativeEvent. It has
 * no open or close animation, and destroy removes it directly.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class ValvorioInputDialogUI : MonoBehaviour
{
    // --------------------------------------------------------------------------- 
    // Cached variable declarations
    // --------------------------------------------------------------------------- 

    [SerializeField] UILabel titleLabel;

    [SerializeField] UILabel descriptionLabel;

    [SerializeField] UILabel positiveLabel;

    [SerializeField] UILabel negativeLabel;
    
    [SerializeField] UIInput inputField;

    // --------------------------------------------------------------------------- 
    // Events
    // --------------------------------------------------------------------------- 

    public event Action positiveEvent;
    public event Action negativeEvent;

    // --------------------------------------------------------------------------- 
    // Factory
    // --------------------------------------------------------------------------- 

    public static ValvorioInputDialogUI create()
    {

        // Needs a ValvorioDialogUIRoot already awake in the scene.
        GameObject dialogPrefab = Resources.Load<GameObject>("ValvorioDialog/ValvorioInputDialogUI");
        // The component is read from the new instance's root object, so the prefab must have it
        // there.
        GameObject dialogInstance = NGUITools.AddChild(ValvorioDialogUIRoot.getDialogRoot().gameObject, dialogPrefab);

        return dialogInstance.GetComponent<ValvorioInputDialogUI>();
    }
    
    public void destroy()
    {
        // titleLabel is nulled on the first call, so later calls return without destroying again.
        if (titleLabel == null)
        {
            return;
        }
        titleLabel = null;
        descriptionLabel = null;
        positiveLabel = null;
        negativeLabel = null;
        Destroy(gameObject);
    }

    public string getCurrentInput()
    {
        // The typed value, not the label, which may show a placeholder or masked text.
        return inputField.value;
    }

    // --------------------------------------------------------------------------- 
    // Properties
    // --------------------------------------------------------------------------- 

    public void setTitle(string _text)
    {
        // Invariant uppercasing gives the same result on any device locale; null text throws.
        titleLabel.text = _text.ToUpperInvariant();
    }
    public void setDescription(string _text)
    {
        descriptionLabel.text = _text.ToUpperInvariant();
    }
    public void setPositiveLabel(string _text)
    {
        // Button labels are plain text here; unlike the two-button view, no sprite lookup is made.
        positiveLabel.text = _text.ToUpperInvariant();
    }
    public void setNegativeLabel(string _text)
    {
        negativeLabel.text = _text.ToUpperInvariant();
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
