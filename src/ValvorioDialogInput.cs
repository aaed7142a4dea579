/*
 * Runs a two-button text-entry dialog around one ValvorioInputDialogUI. show creates the UI and
 * registers a back callback that counts as cancel. Each choice unsubscribes, pops that callback,
 * destroys the UI and raises an event, and the positive event carries the text typed into the
 * field.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class ValvorioDialogInput
{
    const string DEFAULT_CONFIRMATION_POSITIVE = "OK";
    const string DEFAULT_CONFIRMATION_NEGATIVE = "Cancel";

    string positive;
    string negative;

    ValvorioInputDialogUI dialogUI;

    public ValvorioDialogInput(string _positiveButton = DEFAULT_CONFIRMATION_POSITIVE, string _negativeButton = DEFAULT_CONFIRMATION_NEGATIVE)
    {
        positive = _positiveButton;
		negative = _negativeButton;
	}


	// --------------------------------------------------------------------------- 
	// Events
	// --------------------------------------------------------------------------- 
	public event Action<string> positiveEvent;
	public event Action negativeEvent;

    public void show(string _title, string _message)
    {
        showDialog(_title, _message, positive, negative);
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
        // Showing again while open keeps the existing UI, whose title, message and labels are set
        // only when it is created.
        bool isOpen = dialogUI != null;

        if (dialogUI == null)
        {
            dialogUI = ValvorioInputDialogUI.create();

            dialogUI.setTitle(_title);
            dialogUI.setDescription(_message);
            dialogUI.setPositiveLabel(_positive);
            dialogUI.setNegativeLabel(_negative);
        }

        // Unsubscribing first means each handler is attached once, however often show runs.
        dialogUI.positiveEvent -= positiveInputHandler;
        dialogUI.positiveEvent += positiveInputHandler;

        dialogUI.negativeEvent -= negativeInputHandler;
        dialogUI.negativeEvent += negativeInputHandler;

        // The back action counts as cancel; a dialog shown again while open keeps its one callback.
        if (!isOpen)
        {
            BackStack.addCallback(negativeInputHandler);
        }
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
		// Labels decide the outcome: a press routes its label here, and equal labels both take the
		// positive branch.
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
        // Read before closing, because closing destroys the UI and sets dialogUI to null.
        string inputResult = dialogUI.getCurrentInput();

        closeUIAndEventListeners();

        if (positiveEvent != null)
        {
            // Listeners get the field's text as typed, which may be empty.
            positiveEvent(inputResult);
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

            // Removed at once, with no scale-out animation.
            dialogUI.destroy();
            dialogUI = null;
        }
    }
}
