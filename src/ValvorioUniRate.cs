using UnityEngine;


/// <summary>
///  Wraps UniRate with a custom three-button rating prompt.
///  Once UniRate reports that the player may be asked for a rating,
///  isReadyToAskForRating is set and the prompt can be displayed.
/// </summary>
public static class ValvorioUniRate
{
	const string RATE_LABEL = "RATE THE GAME";
	const string REMIND_LABEL = "REMIND ME LATER";
	const string DECLINE_LABEL = "CANCEL";
	
	public static bool	isReadyToAskForRating { get; private set; }	
	
	public static void initialize()
	{
		UniRate uniRate = UniRate.Instance;
		// Stops UniRate's own view, so the prompt only appears through displayCustomPrompt.
		uniRate.useCustomizedPromptView = true;
		// Removing before adding keeps one handler each if initialize is called again.
		uniRate.OnUniRateFaild -= onUnirateFailed;
		uniRate.OnUniRateFaild += onUnirateFailed;
		uniRate.OnPromptedForRating -= onUnirateReadyToShowPrompt;
		uniRate.OnPromptedForRating += onUnirateReadyToShowPrompt;
	}
	
	/// <summary>
	/// Automatically submit user to rating page.
	/// </summary>
	public static void goToRateGameDirectly()
	{
		isReadyToAskForRating = false;
		UniRate.Instance.RateIfNetworkAvailable();
	}
	
	public static void displayCustomPrompt()
	{
		// Cleared first, so the prompt isn't offered again until UniRate signals once more.
		isReadyToAskForRating = false;
		
		ValvorioThreeButtonDialog dialog = new ValvorioThreeButtonDialog(RATE_LABEL, REMIND_LABEL, DECLINE_LABEL);

		dialog.positiveEvent += inputWantToRate;
		// The negative button means "remind later"; cancel means decline.
		dialog.negativeEvent += inputWantReminder;
		dialog.cancelEvent += inputDeclineRating;

		dialog.show("RATE THE GAME?", null);
	}
	
	public static void inputWantToRate()
	{
		UniRate.Instance.RateIfNetworkAvailable();
	}
	
	public static void inputWantReminder()
	{
		// The method name is looked up as a string at runtime, so it must match UniRate exactly.
		UniRate.Instance.SendMessage("UniRateUserWantRemind");
	}
	
	public static void inputDeclineRating()
	{
		UniRate.Instance.SendMessage("UniRateUserDeclinedPrompt");
	}
	
	
	private static void onUnirateReadyToShowPrompt()
	{
		isReadyToAskForRating = true;
	}
	
	private static void onUnirateFailed(UniRate.Error _error)
	{
		Debug.Log("UniRate error: " + _error);
	}
}
