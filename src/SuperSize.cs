using System;
using UnityEngine;


/// <summary>
/// Manages the super size power up. The hero gets bigger for some seconds.
/// </summary>
public class SuperSize : MonoBehaviour
{
    /// <summary>
    /// Triggered when the super size starts.
    /// </summary>
    public static event Action BonusSizeStarted;

    /// <summary>
    /// Triggered when the super size ends.
    /// </summary>
    public static event Action BonusSizeEnded;

    // Level of upgrade - duration * 1 second
    public static int durationLevel = 0;

    /// <summary>
    /// Only the most recently awoken component is reachable; StartPowerUp fails with a null
    /// reference when none exists.
    /// </summary>
    private static SuperSize instance;
    private Timer bonusSizeTimer;
    private int duration;

    /// <summary>
    /// Returns if the super size is enabled.
    /// </summary>
    public static bool isEnabled { get; private set; }

    /// <summary>
    /// Mandatory component that sets references.
    /// </summary>
    private void Awake()
    {
        instance = this;
        GameModule.gameEnded += onGameEnded;
        GameModule.exitGame += onGameEnded;
        PowerupFreeze.FreezeTimeStarted += onTimeStop;
        PowerupFreeze.FreezeTimeEnded += onTimeResume;
    }

    /// <summary>
    /// Activates the powerup.
    /// </summary>
    private void runPowerUp(bool _silent, int level = 0)
    {
        isEnabled = true;
        // A normal pickup plays sound and text and uses the bought level; a silent start from star
        // mode uses the level passed in.
        if (_silent == false)
        {
            AudioManager.playEffect(AudioID.PowerUpGrow);
            EffectText.slamIn("SUPER SIZE");
            duration = durationLevel;
        }
        else
        {
            duration = level;
        }

        // BonusSizeStarted fires only when no timer exists; a repeat pickup restarts the
        // countdown.
        if (bonusSizeTimer == null)
        {
            if (BonusSizeStarted != null)
            {
                BonusSizeStarted(); //Trigger event
            }
            bonusSizeTimer = Timer.create();
        }
        else
        {
            bonusSizeTimer.resetClear();
        }
        // 5 seconds plus one per level, so level 1 lasts 6 seconds.
        bonusSizeTimer.setTimer(BouncyPowerupSpawner.POWERUPS_BASE_DURATION + BouncyPowerupSpawner.POWERUPS_UPGRADE_STEP * duration, endBonusSize); //Timer stops after 5 seconds plus one per level
    }

    /// <summary>
    /// Starts the powerup action.
    /// </summary>
    public static void StartPowerUp(bool _silent = false, int _level = 0)
    {
        instance.runPowerUp(_silent, _level);
    }

    // Timer UI pauses
    private void onTimeStop()
    {
        if (isEnabled == false)
            return;

        // The timer halts while freeze time runs.
        bonusSizeTimer.pause();
    }

    // Timer UI resumes
    private void onTimeResume()
    {
        if (isEnabled == false)
            return;

        bonusSizeTimer.resume();
    }

    // When a game ends
    private void onGameEnded()
    {
        if (isEnabled == false)
            return;

        endBonusSize();
    }


    // When the power up has terminated
    private void endBonusSize()
    {
        isEnabled = false;
        if (BonusSizeEnded != null)
        {
            BonusSizeEnded(); //Trigger event
        }

        if (bonusSizeTimer != null)
        {
            // Cleared at once, so a later start, even in this frame, creates a new timer and
            // BonusSizeStarted fires again.
            bonusSizeTimer.destroy();
            bonusSizeTimer = null;
        }

    }

    // Mandatory method
    private void OnDestroy()
    {
        instance = null;
        // Unsubscribes so static events hold no handlers of a destroyed component.
        PowerupFreeze.FreezeTimeStarted -= onTimeStop;
        PowerupFreeze.FreezeTimeEnded -= onTimeResume;
        GameModule.gameEnded -= onGameEnded;
        GameModule.exitGame -= onGameEnded;
    }
}
