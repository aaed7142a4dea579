/*
 * Shows a one-button notice around one ValvorioOneButtonDialogUI and raises dismissedEvent when
 * the button or the back action closes it. show creates the UI, tweens it in and registers the
 * back callback. Dismissal unsubscribes, pops that callback, tweens the UI out and destroys it,
 * and then raises the event.
 */
using UnityEngine;
using System;

public class ValvorioDialogNote
{
    /// <summary>
    /// Used as the button label, which the UI shows as the atlas sprite of that name when one
    /// exists and as text otherwise.
    /// </summary>
    private const string DEFAULT_BUTTON_TEXT = "UI-Icon-Check";

    string buttonText;
    ValvorioOneButtonDialogUI dialogUI;

    public ValvorioDialogNote(string _buttonText = DEFAULT_BUTTON_TEXT)
    {
        buttonText = _buttonText;
    }

    // --------------------------------------------------------------------------- 
    // Events
    // --------------------------------------------------------------------------- 
    public event Action dismissedEvent;

    public void show(string _title, string _message)
    {
        showDialog(_title, _message, buttonText);
    }

    // --------------------------------------------------------------------------- 
    // Private Functions 
    // --------------------------------------------------------------------------- 

    void inputHandler()
    {
        optionSelectedHandler(buttonText);
    }

    // --------------------------------------------------------------------------- 
    // Open
    // --------------------------------------------------------------------------- 
    void showDialog(string _title, string _message, string _buttonText)
    {
        buttonText = _buttonText;
        // A notice that is already open keeps its UI; the new title and message are not applied,
        // and only the stored label changes.
        bool isOpen = dialogUI != null;

        if (dialogUI == null)
        {
            dialogUI = ValvorioOneButtonDialogUI.create();

            dialogUI.setTitle(_title);
            dialogUI.setDescription(_message);
            dialogUI.setButtonLabel(_buttonText);
        }

        dialogUI.positiveEvent -= inputHandler;
        dialogUI.positiveEvent += inputHandler;
        

        dialogUI.tweenIn();

        // The back action dismisses the notice in the same way as the button; a notice shown again
        // while open keeps its one callback, as one dismissal removes one.
        if (!isOpen)
        {
            BackStack.addCallback(inputHandler);
        }
    }
    
	// --------------------------------------------------------------------------- 
	// Close
	// --------------------------------------------------------------------------- 
	void optionSelectedHandler(string _button)
	{
        if(dialogUI != null)
        {
            dialogUI.positiveEvent -= inputHandler;
        }
        BackStack.cancelCurrentCallback();

		confirmationOK();
	}
	
	void confirmationOK()
	{
        // dialogUI is cleared before the event, so a listener can show this notice again and get a
        // fresh UI.
        closeUIAndEventListeners();

        if (dismissedEvent != null)
        {
            dismissedEvent();
        }
    }

    void closeUIAndEventListeners()
    {
        if (dialogUI != null)
        {
            dialogUI.positiveEvent -= inputHandler;

            dialogUI.tweenOutAndDestroy();
            dialogUI = null;
        }
    }
}
