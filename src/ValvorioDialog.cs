/*
 * Runs a two-button confirmation dialog around one ValvorioDialogUI instance. show creates the UI
 * and tweens it in, subscribes the handlers and registers a back callback that counts as cancel. A
 * button press or the back action reaches optionSelectedHandler, which unsubscribes, pops the back
 * callback, tweens the UI out and destroys it, and then raises positiveEvent or negativeEvent.
 * dialogUI is null whenever no dialog is open, so disableButton and setDescriptionAlignment work
 * only after show.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class ValvorioDialog
{
    /// <summary>
    /// A label that names a sprite in the dialog's atlas is shown as that sprite rather than as
    /// text.
    /// </summary>
    const string DEFAULT_CONFIRMATION_POSITIVE = "UI-Icon-Check";
    const string DEFAULT_CONFIRMATION_NEGATIVE = "CANCEL";

    string positive;
    string negative;

    ValvorioDialogUI dialogUI;

    public ValvorioDialog(string _positiveButton = DEFAULT_CONFIRMATION_POSITIVE, string _negativeButton = DEFAULT_CONFIRMATION_NEGATIVE)
    {
        positive = _positiveButton;
        negative = _negativeButton;
    }


    // --------------------------------------------------------------------------- 
    // Events
    // --------------------------------------------------------------------------- 
    public event Action positiveEvent;
    public event Action negativeEvent;

    public void show(string _title, string _message)
    {
        showDialog(_title, _message, positive, negative);
    }

    public void disableButton(ValvorioDialogButtonUI.DisableButtonOption _button)
    {
        dialogUI.disableButton(_button);
    }

    // --------------------------------------------------------------------------- 
    // Private Functions 
    // --------------------------------------------------------------------------- 

    void positiveInputHandler()
    {
        optionSelectedHandler(positive);
    }
    void negativeInputHandler()
    {
        optionSelectedHandler(negative);
    }


    // --------------------------------------------------------------------------- 
    // Open
    // --------------------------------------------------------------------------- 
    void showDialog(string _title, string _message, string _positive, string _negative)
    {
        positive = _positive;
        negative = _negative;
        // When a dialog is already open its UI is kept and the title, message and labels are not
        // rewritten; only the stored labels change.
        bool isOpen = dialogUI != null;

        if (dialogUI == null)
        {
            dialogUI = ValvorioDialogUI.create();

            dialogUI.setTitle(_title);
            dialogUI.setDescription(_message);
            dialogUI.setPositiveLabel(_positive);
            dialogUI.setNegativeLabel(_negative);
        }

        // Unsubscribing first keeps exactly one subscription for each handler, however often show
        // runs.
        dialogUI.positiveEvent -= positiveInputHandler;
        dialogUI.positiveEvent += positiveInputHandler;

        dialogUI.negativeEvent -= negativeInputHandler;
        dialogUI.negativeEvent += negativeInputHandler;

        dialogUI.tweenIn();
        
        // The back action counts as cancel; a dialog shown again while open keeps its one callback.
        if (!isOpen)
        {
            BackStack.addCallback(negativeInputHandler);
        }
    }
    public void setDescriptionAlignment(NGUIText.Alignment _alignment)
    {
        dialogUI.setDescriptionAlignment(_alignment);
    }
    // --------------------------------------------------------------------------- 
    // Close
    // --------------------------------------------------------------------------- 
    void optionSelectedHandler(string _button)
    {
        if(dialogUI != null)
        {
            dialogUI.positiveEvent -= positiveInputHandler;
            dialogUI.negativeEvent -= negativeInputHandler;
        }
        BackStack.cancelCurrentCallback();
        // The outcome is chosen by comparing labels, so when both labels are equal either button
        // takes the positive branch.
        if(_button == positive)
        {
            confirmationOK();
        }
        else
        {
            confirmationCancelled();
        }
    }
    void confirmationOK()
    {
        // Closing before raising the event leaves dialogUI null, so a listener can call show again
        // and get a new dialog.
        closeUIAndEventListeners();

        if(positiveEvent != null)
        {
            positiveEvent();
        }
    }
    void confirmationCancelled()
    {
        closeUIAndEventListeners();
        if (dialogUI != null)
        {
            dialogUI.positiveEvent -= positiveInputHandler;
            dialogUI.negativeEvent -= negativeInputHandler;
        }
        if (negativeEvent != null)
        {
            negativeEvent();
        }
    }
    void closeUIAndEventListeners()
    {
        if (dialogUI != null)
        {
            dialogUI.positiveEvent -= positiveInputHandler;
            dialogUI.negativeEvent -= negativeInputHandler;

            dialogUI.tweenOutAndDestroy();
            dialogUI = null;
        }
    }
}
