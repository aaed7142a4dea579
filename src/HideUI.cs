using UnityEngine;

/// <summary>
/// Class used as a marker to disable objects while the developer option to hide the UI is on.
/// </summary>
public class HideUI : MonoBehaviour 
{
	#region Mono Behaviour Methods

	void OnEnable()
	{
		// Checked only on enable, so turning the option on later does not hide objects that are
		// already active.
		if(UIDevOptions.isUIHidden)
		{
			gameObject.SetActive(false);
		}
	}

	#endregion
}
