using UnityEngine;

/// <summary>
/// Utility script to turn off this game object when the game starts and turn it back on if the game is exited.
/// </summary>
public class DisableOnEnterGame : MonoBehaviour 
{
	#region Mono Behaviour Methods

	void Awake()
	{
		// Subscribed without a matching unsubscribe, so the static events keep references to this
		// object.
		GameModule.gameStarting += disable;
		GameModule.exitGame += enable;
	}

	#endregion

	#region Private methods
	
	private void disable()
	{
		NGUITools.SetActive(gameObject, false);
	}

	private void enable()
	{
		NGUITools.SetActive(gameObject, true);
	}

	#endregion
	/// <summary>
	/// Empty Update.
	/// </summary>
	void Update () {
	
	}
}
