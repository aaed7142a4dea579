/*
 * Shows a three-button dialog and turns the pressed button into one of three events. show or
 * showDialog stores the button strings, creates the UI if none is open, subscribes to its events,
 * tweens it in and registers cancel with BackStack. A press unsubscribes, drops the back-stack
 * callback, closes and destroys the UI, and then raises the matching event, so a handler can open
 * a new dialog.
 */
using UnityEngine;

/// <summary>
/// Wraps one ValvorioThreeButtonDialogUI and raises one of its own three events per shown dialog.
/// Which button was pressed is worked out by comparing its string, not by which UI event fired.
/// </summary>
public class ValvorioThreeButtonDialog
{
    /// <summary>
    /// Button strings also serve as sprite names: the UI shows an icon when its atlas has a sprite
    /// with that name, and otherwise shows the upper-case text.
    /// </summary>
    private const string DEFAULT_CONFIRMATION_POSITIVE = "UI-Icon-Check";
    private const string DEFAULT_CONFIRMATION_NEGATIVE = "NO";
    private const string DEFAULT_CONFIRMATION_CANCEL = "UI-Icon-Menu";

    public event System.Action positiveEvent;
    public event System.Action negativeEvent;
    public event System.Action cancelEvent;

    private string positive;
    private string negative;
    private string cancel;

    private ValvorioThreeButtonDialogUI dialogUI;

    public ValvorioThreeButtonDialog(string _positiveButton = DEFAULT_CONFIRMATION_POSITIVE, string _negativeButton = DEFAULT_CONFIRMATION_NEGATIVE, string _cancelButton = DEFAULT_CONFIRMATION_CANCEL)
    {
        positive = _positiveButton;
        negative = _negativeButton;
        cancel = _cancelButton;
    }

    public void show(string _title, string _message)
    {
        showDialog(_title, _message, positive, negative, cancel);
    }

    /// <summary>
    /// Needs a shown dialog, because dialogUI is null before show and after any press.
    /// </summary>
    public void disableButton(ValvorioDialogButtonUI.DisableButtonOption _button)
    {
        dialogUI.disableButton(_button);
    }

    public void setDescriptionAlignment(NGUIText.Alignment _alignment)
    {
        dialogUI.setDescriptionAlignment(_alignment);
    }

    private void positiveInputHandler()
    {
        optionSelectedHandler(positive);
    }

    private void negativeInputHandler()
    {
        optionSelectedHandler(negative);
    }

    private void cancelInputHandler()
    {
        optionSelectedHandler(cancel);
    }

    public void showDialog(string _title, string _message, string _positive, string _negative, string _cancel)
    {
        // When a dialog is already open, only these stored strings change; the existing UI keeps
        // its title, message and labels.
        positive = _positive;
        negative = _negative;
        cancel = _cancel;
        bool isOpen = dialogUI != null;

        if (dialogUI == null)
        {
            dialogUI = ValvorioThreeButtonDialogUI.create();
            dialogUI.setTitle(_title);
            dialogUI.setDescription(_message);
            dialogUI.setPositiveLabel(_positive);
            dialogUI.setNegativeLabel(_negative);
            dialogUI.setCancelLabel(_cancel);
        }

        // Removing before adding leaves exactly one subscription per event when showDialog runs on
        // an open dialog.
        dialogUI.positiveEvent -= positiveInputHandler;
        dialogUI.negativeEvent -= negativeInputHandler;
        dialogUI.cancelEvent -= cancelInputHandler;

        dialogUI.positiveEvent += positiveInputHandler;
        dialogUI.negativeEvent += negativeInputHandler;
        dialogUI.cancelEvent += cancelInputHandler;

        dialogUI.tweenIn(0.3f);

        // The back button acts as cancel; a dialog shown again while open keeps its one callback.
        if (!isOpen)
        {
            BackStack.addCallback(cancelInputHandler);
        }
    }

    private void optionSelectedHandler(string _button)
    {
        if (dialogUI != null)
        {
            dialogUI.positiveEvent -= positiveInputHandler;
            dialogUI.negativeEvent -= negativeInputHandler;
            dialogUI.cancelEvent -= cancelInputHandler;
        }

        // Drops the back-stack entry that showDialog added, since the dialog closes whichever
        // button was pressed.
        BackStack.cancelCurrentCallback();

        // Matching is by string, and positive is checked first. If positive and negative share a
        // string, a negative press resolves as positive, and any string that matches neither falls
        // through to cancel.
        if (_button == positive)
        {
            responsePositive();
        }
        else if (_button == negative)
        {
            responseNegative();
        }
        else
        {
            responseCancel();
        }
    }

    private void responsePositive()
    {
        // The UI is closed and dialogUI cleared before the event fires, so a listener that calls
        // show gets a fresh dialog.
        closeUIAndEventListeners();

        if (positiveEvent != null)
        {
            positiveEvent.Invoke();
        }
    }

    private void responseNegative()
    {
        closeUIAndEventListeners();

        if (negativeEvent != null)
        {
            negativeEvent.Invoke();
        }
    }

    private void responseCancel()
    {
        closeUIAndEventListeners();

        if (cancelEvent != null)
        {
            cancelEvent.Invoke();
        }
    }

    private void closeUIAndEventListeners()
    {
        if (dialogUI != null)
        {
            dialogUI.positiveEvent -= positiveInputHandler;
            dialogUI.negativeEvent -= negativeInputHandler;
            dialogUI.cancelEvent -= cancelInputHandler;

            dialogUI.tweenOutAndDestroy();
            dialogUI = null;
        }
    }
}
