/*
 * Invokes an inspector-configured UnityEvent at a chosen time: during Awake, once game
 * initialization has completed, or never.
 */
using UnityEngine;
using UnityEngine.Events;

public class InitializeTarget : MonoBehaviour 
{
	public enum InitializationTime
	{
		Awake,
		AfterGameInitializeCompletes,
		Never
	}

	public UnityEvent targetsToInitialize;
	public InitializationTime whenToInitialize;

	void Awake()
	{
		switch (whenToInitialize)
		{
			default:
			// Any unlisted value falls back to invoking during Awake.
			case InitializationTime.Awake:
				initializeTargets();
				break;
			case InitializationTime.AfterGameInitializeCompletes:
				if (GameInitialization.isInitialized)
				{
					initializeTargets();
				}
				else
				{
					// Removing first avoids a double subscription; if initialization is already
					// done, the targets are invoked at once.
					GameInitialization.initializationCompleteEvent -= initializeTargets;
					GameInitialization.initializationCompleteEvent += initializeTargets;
				}
				break;
			case InitializationTime.Never:
				return;
		}
	}

	private void initializeTargets()
	{
		// Unsubscribes first so the targets run only once even if the event fires again.
		GameInitialization.initializationCompleteEvent -= initializeTargets;

		if (targetsToInitialize != null)
		{
			targetsToInitialize.Invoke();
		}
	}

}
