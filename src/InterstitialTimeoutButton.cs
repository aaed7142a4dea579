/*
 * Hides the button whenever this component is enabled and shows it again two seconds later through
 * a reusable Timer. Disabling clears the timer and hides the button.
 */
using UnityEngine;

public class InterstitialTimeoutButton : MonoBehaviour
{
    [SerializeField]
	GameObject buttonObject;

    Timer timer;

	void OnEnable()
	{
        if (buttonObject.activeSelf)
        {
            buttonObject.SetActive (false);
        }

        if (timer == null)
        {
            timer = Timer.create();
        }

        timer.setTimer(2f, enableButton, false);
	}

	void enableButton ()
	{
		buttonObject.SetActive (true);
	}

	void OnDisable()
	{
        timer.resetClear();
        buttonObject.SetActive(false);
	}
}
