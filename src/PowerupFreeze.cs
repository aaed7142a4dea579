/*
 * Runs the freeze-time powerup, which slows time for a set duration through one static instance.
 * The first activation creates a timer and starts the slow-down, while activating again during
 * freeze only restarts the timer. When the timer expires, or the game ends or is exited,
 * endFreezeTime restores normal time, destroys the timer and raises FreezeTimeEnded. StartPowerUp
 * needs an instance to exist.
 */
using System;
using UnityEngine;

public class PowerupFreeze : MonoBehaviour 
{
	public static event Action FreezeTimeStarted;
	public static event Action FreezeTimeEnded;

	private static PowerupFreeze instance;

	private static GameObject freezePlane;
	private Timer bonustimeTimer;
	private bool isEnabled = false;

	public static int durationLevel = 0;

	void Awake()
	{
		instance = this;

		GameModule.gameEnded += onGameEnded;
		GameModule.exitGame += onGameEnded;
	}

	private void runPowerUp()
	{
		// A null timer means freeze is not running, so the slow-down starts here only once per
		// freeze.
		if(bonustimeTimer == null)
		{
			bonustimeTimer = Timer.create();

			SloMo.startTimeSlowDown();
		}else{
			bonustimeTimer.resetClear();
		}
		
		AudioManager.playEffect(AudioID.PowerupFreezeTime);

		EffectText.slamIn("FREEZE TIME");

		bonustimeTimer.setTimer(BouncyPowerupSpawner.POWERUPS_BASE_DURATION + BouncyPowerupSpawner.POWERUPS_UPGRADE_STEP * durationLevel, endFreezeTime, false);

		// The timer counts real time, so the slowed time scale does not stretch the freeze.
		bonustimeTimer.ignoreTimeScale = true;

		isEnabled = true;

		if(FreezeTimeStarted != null)
		{
			FreezeTimeStarted();
		}
	}

	public static bool isTimeFreezed()
	{
		if(instance != null)
		{
			return instance.isEnabled;
		}else{
			return false;
		}
	}

	public static void StartPowerUp()
	{
		instance.runPowerUp();
	}

	void onGameEnded()
	{
		if(isEnabled)
		{
			endFreezeTime();
		}
	}

	/// <summary>
	/// Clearing the timer to null lets the next activation start the slow-down again.
	/// </summary>
	void endFreezeTime()
	{
		isEnabled = false;

		SloMo.resetNormalTime();

		if(bonustimeTimer != null)
		{
			bonustimeTimer.destroy();
			bonustimeTimer = null;
		}

		if(FreezeTimeEnded != null)
		{
			FreezeTimeEnded();
		}
	}

	void OnDestroy()
	{
		GameModule.gameEnded -= onGameEnded;
		GameModule.exitGame -= onGameEnded;
	}
}
