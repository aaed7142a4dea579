/*
 * Shows a wait dialog that the user may cancel or the caller ends. show creates the UI; when the
 * dialog is cancellable it subscribes the cancel handler and registers a back callback, otherwise
 * it disables the button. The cancel button or the back action leads to cancelledEvent, while
 * finish closes the dialog from code and leads to finishedEvent; both paths destroy the UI.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class ValvorioDialogWait
{
    const string DEFAULT_CONFIRMATION_POSITIVE = "CANCEL";

    string buttonLabel;

    ValvorioWaitDialogUI dialogUI;

    bool isCancellable;

    public ValvorioDialogWait(string _positiveButton = DEFAULT_CONFIRMATION_POSITIVE, bool _isCancellable = true)
    {
        buttonLabel = _positiveButton;

        isCancellable = _isCancellable;
    }


    // --------------------------------------------------------------------------- 
    // Events
    // --------------------------------------------------------------------------- 
    public event Action cancelledEvent;
    public event Action finishedEvent;

    public void show(string _title, string _message)
    {
        showDialog(_title, _message, buttonLabel, isCancellable);
    }

    public void setMessage(string _newMessage)
    {
        // Dropped when no dialog is open, so an update that arrives after closing does nothing.
        if (dialogUI == null)
        {
            return;
        }
        dialogUI.setDescription(_newMessage);
    }

    public void finish()
    {
        // An open cancellable dialog takes its back callback with it.
        if (isCancellable && dialogUI != null)
        {
            BackStack.cancelCurrentCallback();
        }
        // finishedEvent is raised even when no dialog was open.
        closeUIAndEventListeners();
        if (finishedEvent != null)
        {
            finishedEvent();
        }
    }

    // --------------------------------------------------------------------------- 
    // Private Functions 
    // --------------------------------------------------------------------------- 

    void cancelInputHandler()
    {
        // The label is passed along, but the cancel path does not depend on it.
        optionSelectedHandler(buttonLabel);
    }

    // --------------------------------------------------------------------------- 
    // Open
    // --------------------------------------------------------------------------- 
    void showDialog(string _title, string _message, string _buttonLabel, bool _isCancellable)
    {
        // The stored flag also steers finish and the cancel path, so showing again can change how
        // the open dialog closes.
        isCancellable = _isCancellable;
        buttonLabel = _buttonLabel;
        bool isOpen = dialogUI != null;

        // Title, message and label are set only when the UI is created; showing again while open
        // leaves them as they are.
        if (dialogUI == null)
        {
            dialogUI = ValvorioWaitDialogUI.create();

            dialogUI.setTitle(_title);
            dialogUI.setDescription(_message);
            dialogUI.setButtonLabel(_buttonLabel);
        }

        // A dialog that cannot be cancelled registers no back callback and disables its button; one
        // shown again while open keeps its one callback.
        if (isCancellable)
        {
            dialogUI.canceledEvent -= cancelInputHandler;
            dialogUI.canceledEvent += cancelInputHandler;

            if (!isOpen)
            {
                BackStack.addCallback(cancelInputHandler);
            }
        }
        else
        {
            dialogUI.disableButton();
        }
    }

    // --------------------------------------------------------------------------- 
    // Close
    // --------------------------------------------------------------------------- 
    void optionSelectedHandler(string _button)
    {
        // A dialog that cannot be cancelled never registered a back callback, so none is popped
        // here.
        if (isCancellable)
        {
            if (dialogUI != null)
            {
                dialogUI.canceledEvent -= cancelInputHandler;
            }
            BackStack.cancelCurrentCallback();
        }
        cancelWait();
    }

    void cancelWait()
    {
        closeUIAndEventListeners();
        if (cancelledEvent != null)
        {
            cancelledEvent();
        }
    }

    void closeUIAndEventListeners()
    {
        if (dialogUI != null)
        {
            dialogUI.canceledEvent -= cancelInputHandler;

            // Destroyed at once rather than tweened out.
            dialogUI.destroy();
            dialogUI = null;
        }
    }
}
