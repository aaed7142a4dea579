using System;
using UnityEngine;

/// <summary>
/// Manages the super speed power up.
/// </summary>
public class PowerupSpeed : MonoBehaviour
{
    /// <summary>
    /// Triggered when the power up speed has been initiated.
    /// </summary>
    public static event Action BonusSpeedStarted;

    /// <summary>
    /// Triggered when the power up speed has finished.
    /// </summary>
    public static event Action BonusSpeedEnded;

    //Level of upgrade  - duration * 1 second
    public static int durationLevel = 0;

    /// <summary>
    /// Only the most recently awoken component is reachable; StartPowerUp fails with a null
    /// reference before Awake runs or after OnDestroy.
    /// </summary>
    private static PowerupSpeed instance;
    private Timer bonusSpeedTimer;
    private int duration;

    /// <summary>
    /// Returns if the power up is enabled.
    /// </summary>
    public static bool isEnabled { get; private set; }

    /// <summary>
    /// Mandatory method that sets the references.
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
    /// Starts the power up.
    /// </summary>
    /// <param name="_silent">If the power up starts without text and sound, using the given level.</param>
    public static void StartPowerUp(bool _silent = false, int level = 0)
    {
        instance.runPowerUp(_silent, level);
    }

    /// <summary>
    /// Treats the power up action.
    /// </summary>
    private void runPowerUp(bool _silent = false, int level = 0)
    {
        // Set before the timer is touched so the freeze and game-end handlers act on this run.
        isEnabled = true;
        if (_silent == false)
        {
            // A normal pickup uses the bought upgrade level; a silent start takes the level from
            // its caller, as star mode does.
            duration = durationLevel;

            EffectText.slamIn("SUPER SPEED");
            AudioManager.playEffect(AudioID.PowerupCoffee);
        }
        else
        {
            duration = level;
        }

        // BonusSpeedStarted fires only when no timer exists, so a pickup during an active boost
        // extends it without a second start event.
        if (bonusSpeedTimer == null)
        {
            if (BonusSpeedStarted != null)
            {
                BonusSpeedStarted(); //Trigger event
            }
            bonusSpeedTimer = Timer.create();
        }
        else
        {
            bonusSpeedTimer.resetClear();
        }
        // Duration is 5 seconds plus one per level, so level 3 lasts 8 seconds. A repeat pickup
        // restarts from the full length rather than adding to what is left.
        bonusSpeedTimer.setTimer(BouncyPowerupSpawner.POWERUPS_BASE_DURATION + BouncyPowerupSpawner.POWERUPS_UPGRADE_STEP * duration, endBonusSpeed); //Timer stops after 5 seconds plus one per level
    }

    // Timer UI pauses
    private void onTimeStop()
    {
        if (isEnabled == false)
            return;

        // The timer halts while freeze time runs, so the boost keeps its remaining seconds.
        bonusSpeedTimer.pause();
    }

    // Timer UI resumes
    private void onTimeResume()
    {
        if (isEnabled == false)
            return;

        bonusSpeedTimer.resume();
    }

    // When a game ends
    private void onGameEnded()
    {
        if (isEnabled == false)
            return;

        // Ends the boost at game end or exit so BonusSpeedEnded fires and listeners can undo the
        // effect.
        endBonusSpeed();
    }

    // When the power up has terminated
    private void endBonusSpeed()
    {
        isEnabled = false;
        if (BonusSpeedEnded != null)
        {
            BonusSpeedEnded(); //Trigger event
        }

        if (bonusSpeedTimer != null)
        {
            // Cleared at once, so a later start, even in this frame, creates a new timer and
            // raises BonusSpeedStarted.
            bonusSpeedTimer.destroy();
            bonusSpeedTimer = null;
        }

    }

    // Mandatory method
    private void OnDestroy()
    {
        instance = null;
        // Unsubscribes from static events so they hold no handlers of a destroyed component.
        PowerupFreeze.FreezeTimeStarted -= onTimeStop;
        PowerupFreeze.FreezeTimeEnded -= onTimeResume;
        GameModule.gameEnded -= onGameEnded;
        GameModule.exitGame -= onGameEnded;
    }
}
