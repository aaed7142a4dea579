using System;
using UnityEngine;

/// <summary>
/// Manages the powerup starmode. The hero gets super speed and super size for some seconds.
/// </summary>
public class PowerupStarmode : MonoBehaviour
{
    /// <summary>
    /// Triggered when StarModeStarted.
    /// </summary>
    public static event Action StarModeStarted;

    /// <summary>
    /// Triggered when StarModeFinished.
    /// </summary>
    public static event Action StarModeEnded;

    // Level of upgrade - duration * 1 second
    public static int durationLevel = 0;

    /// <summary>
    /// Only the most recently awoken component is reachable; StartPowerUp fails with a null
    /// reference when none exists.
    /// </summary>
    private static PowerupStarmode instance;
    private Timer starmodeTimer;

    /// <summary>
    /// Returns if the starmode is enabled.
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
    /// Treats the star mode power up action.
    /// </summary>
    public static void StartPowerUp()
    {
        instance.runPowerUp();
    }

    /// <summary>
    /// Activates the powerup.
    /// </summary>
    private void runPowerUp()
    {
        isEnabled = true;
        // Star mode always shows its text, with no silent option.
        EffectText.slamIn("STAR TIME");

        //if we need to create it...
        if (starmodeTimer == null)
        {
            // StarModeStarted fires only on the first run; a repeat pickup just restarts the
            // countdown.
            if (StarModeStarted != null)
            {
                StarModeStarted(); //Trigger event
            }

            starmodeTimer = Timer.create();
        } else
        {
            //if we need to reset it...
            starmodeTimer.resetClear(); //reset the timer if needed
        }

        //setting the continuous timer
        starmodeTimer.setTimer(BouncyPowerupSpawner.POWERUPS_BASE_DURATION + BouncyPowerupSpawner.POWERUPS_UPGRADE_STEP * durationLevel, endStarMode); //Timer stops after 5 seconds plus one per level
        // Speed and size start silently with the star mode level, so all three timers get the same
        // length and their own texts and sounds stay off.
        PowerupSpeed.StartPowerUp(true, durationLevel);
        SuperSize.StartPowerUp(true, durationLevel);
    }

    // Timer UI pauses
    private void onTimeStop()
    {
        if (isEnabled == false)
            return;

        // The timer halts while freeze time runs.
        starmodeTimer.pause();
    }

    // Timer UI resumes
    private void onTimeResume()
    {
        if (isEnabled == false)
            return;

        starmodeTimer.resume();
    }

    // When a game ends
    private void onGameEnded()
    {
        if (isEnabled == false)
            return;

        endStarMode();
    }

    // When the power up has terminated
    private void endStarMode()
    {
        isEnabled = false;
        if (StarModeEnded != null)
        {
            StarModeEnded(); //Trigger event
        }

        if (starmodeTimer != null)
        {
            // Cleared at once, so a later start, even in this frame, creates a new timer and
            // StarModeStarted fires again.
            starmodeTimer.destroy();
            starmodeTimer = null;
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
