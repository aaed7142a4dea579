/*
 * Static Run fires ShotgunEffect at the latest awakened instance's pose; with none alive it does
 * nothing.
 */
using UnityEngine;

public class ShotGunSmoke : MonoBehaviour {

	private static ShotGunSmoke Instance = null;
	void Awake () {
		Instance = this;
	}

	public void emit()
	{
		ShotgunEffect.Run (transform.position , transform.rotation);
	}

	public static void Run()
	{
		if (Instance != null)
			Instance.emit ();
	}

	void OnDestroy()
	{
		Instance = null;
	}
}
