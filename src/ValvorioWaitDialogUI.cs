/*
 * Backs a wait dialog prefab. create instantiates it under the shared dialog root, and the setters
 * fill upper-case title, description and button text. The button can be shown or hidden, and a
 * press raises canceledEvent.
 */
using UnityEngine;

public class ValvorioWaitDialogUI : MonoBehaviour
{
    public event System.Action canceledEvent;

    [SerializeField] private UILabel titleLabel;
    [SerializeField] private UILabel descriptionLabel;

    [SerializeField] private UILabel buttonLabel;
    [SerializeField] private GameObject buttonRoot;

    public static ValvorioWaitDialogUI create()
    {
        GameObject prefab = Resources.Load<GameObject>("ValvorioDialog/ValvorioWaitDialogUI");
        GameObject instance = NGUITools.AddChild(ValvorioDialogUIRoot.getDialogRoot().gameObject, prefab);
        return instance.GetComponent<ValvorioWaitDialogUI>();
    }

    public void destroy()
    {
        // A null titleLabel marks an instance that is already destroyed, so repeat calls do
        // nothing.
        if (titleLabel == null)
        {
            // Already destroyed.
            return;
        }

        titleLabel = null;
        descriptionLabel = null;
        buttonLabel = null;

        Destroy(gameObject);
    }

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
    }

    public void enableButton()
    {
        // Toggles the whole button object, so the label hides with it.
        buttonRoot.SetActive(true);
    }

    public void disableButton()
    {
        buttonRoot.SetActive(false);
    }

    public void UI_onButtonPress()
    {
        // Nothing happens on a press when no listener is subscribed.
        if (canceledEvent != null)
        {
            canceledEvent();
        }
    }
}
