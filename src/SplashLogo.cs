/*
 * Keeps the splash logo alive across scene loads until game initialization reports completion. It
 * then removes the logo after at least three frames, and no sooner than 1.2 seconds of real time
 * after Awake.
 */
using UnityEngine;
using System.Collections;

public class SplashLogo : MonoBehaviour {


	#region Lifecycle
	
	float displayStartTime;

	void Awake () {
		displayStartTime = Time.realtimeSinceStartup;

		GameInitialization.initializationCompleteEvent -= destroySelf;
		// Removing the handler first keeps a repeated Awake from adding a second one.
		GameInitialization.initializationCompleteEvent += destroySelf;

		DontDestroyOnLoad(gameObject);
	}
	
	void OnDestroy () {
		StopAllCoroutines();
		GameInitialization.initializationCompleteEvent -= destroySelf;
	}

	#endregion


	#region Methods

	void destroySelf () {
		GameInitialization.initializationCompleteEvent -= destroySelf;

		StartCoroutine(destroyWithFrameDelay());
	}

	IEnumerator destroyWithFrameDelay () {
		yield return null;
		yield return null;
		yield return null;
		const float timeShownMinimum = 1.2f;
		while (Time.realtimeSinceStartup < displayStartTime + timeShownMinimum) {
			yield return null;
		}

		Destroy(gameObject);
	}

	#endregion

}
