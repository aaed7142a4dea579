/*
 * UI hook that asks for confirmation, then stores a PlayerPrefs flag and quits. As the dialog text
 * says, the data is wiped only on the next start.
 */
using UnityEngine;

public class UIDispatcherResetSaves : MonoBehaviour
{
	public const string PREF_KEY_DEBUG_DELETE_SAVE = "wipeSaveOnBoot";

	public void UI_input()
	{
		ValvorioDialog dialog = new ValvorioDialog("UI-Icon-Check", "CANCEL");
		dialog.positiveEvent += confirmDeleteAndQuit;
		dialog.show("RESET DATA AND QUIT?", "This will delete all coins, unlocks, ongoing timers, etc. Game must also be quit and restarted for this to work.");
	}

	private void confirmDeleteAndQuit()
	{
		// The flag is stored as 1 under the public key, so code run at startup can read the same
		// key.
		PlayerPrefs.SetInt(PREF_KEY_DEBUG_DELETE_SAVE, 1);
		Application.Quit();
	}
}
