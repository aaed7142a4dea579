using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Manages the power up super weapon that gives the hero a specific weapon for some seconds.
/// </summary>
public class PowerupSuperWeapon : MonoBehaviour
{
    /// <summary>
    /// Holds the upgrade level for each weapon; a weapon missing from this table keeps the level of
    /// the weapon used before it.
    /// </summary>
    public static Dictionary<WeaponID, int> durations = new Dictionary<WeaponID, int>
    {
        {WeaponID.HammerNuke, 0},
        {WeaponID.Bolt, 0},
        {WeaponID.MorningStar, 0},
        {WeaponID.Shotgun, 0},
        {WeaponID.Hammer, 0},
    };

    /// <summary>
    /// Holds the level of the current or last weapon run.
    /// </summary>
    public int durationLevel;

    /// <summary>
    /// Triggered when a power up starts.
    /// </summary>
    public static event Action<WeaponID> modeStartedEvent;

    /// <summary>
    /// Triggered when a power up ends.
    /// </summary>
    public static event Action modeEndedEvent;

    private static PowerupSuperWeapon instance;
    private Timer modeTimer;

    /// <summary>
    /// Returns if the powerup is enabled.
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
        PowerupFreeze.FreezeTimeStarted += pauseTimer;
        PowerupFreeze.FreezeTimeEnded += resumeTimer;
    }

    /// <summary>
    /// Starts the powerup.
    /// </summary>
    /// <param name="_weapon">The weapon to assign.</param>
    public static void StartPowerUp(WeaponID _weapon)
    {
        instance.runPowerUp(_weapon);
    }

    /// <summary>
    /// Runs the powerup action.
    /// </summary>
    private void runPowerUp(WeaponID _weapon)
    {
        isEnabled = true;
        // ContainsKey guards the lookup, which would throw for a missing weapon.
        if (durations.ContainsKey(_weapon))
        {
            durationLevel = durations[_weapon];
        }

        // Hammer and HammerNuke share one text; any other weapon shows a general text.
        switch (_weapon)
        {
            case WeaponID.Hammer:
            case WeaponID.HammerNuke:
                EffectText.slamIn("HAMMER TIME");
                break;
            case WeaponID.Bolt:
                EffectText.slamIn("LIGHTNING BOLT");
                break;
            case WeaponID.MorningStar:
                EffectText.slamIn("MORNING STAR");
                break;
            case WeaponID.Shotgun:
                EffectText.slamIn("SHOTGUN");
                break;
            default:
                EffectText.slamIn("SUPER WEAPON");
                break;
        }

        //if we need to create it...
        if (modeTimer == null)
        {
            // Unlike the other power-ups, modeStartedEvent fires on every start, because a new
            // pickup can switch the weapon.
            if (modeStartedEvent != null)
            {
                modeStartedEvent(_weapon); //Trigger event
            }
            modeTimer = Timer.create();
        }
        else
        {
            if (modeStartedEvent != null)
            {
                modeStartedEvent(_weapon); //Trigger event
            }

            //if we need to reset it...
            modeTimer.resetClear(); //reset the timer if needed
        }

        //setting the continuous timer
        modeTimer.setTimer(5 + durationLevel * 1, endMode); //Timer stops after 5 seconds plus one per level
    }

    // When the freeze time starts
    private void pauseTimer()
    {
        if (isEnabled == false)
            return;

        // The timer halts while freeze time runs.
        modeTimer.pause();
    }

    // When the freeze time ends
    private void resumeTimer()
    {
        if (isEnabled == false)
            return;

        modeTimer.resume();
    }

    // When a game ends
    private void onGameEnded()
    {
        if (isEnabled == false)
            return;

        // Ends the mode at game end or exit so modeEndedEvent fires.
        endMode();
    }

    // At the end of the powerup
    private void endMode()
    {
        isEnabled = false;
        if (modeEndedEvent != null)
        {
            modeEndedEvent(); //Trigger event
        }

        if (modeTimer != null)
        {
            modeTimer.destroy();
        }
        // Clearing the reference makes the next start create a new timer.
        modeTimer = null;
    }

    private void OnDestroy()
    {
        instance = null;
        // Unsubscribes so static events hold no handlers of a destroyed component.
        PowerupFreeze.FreezeTimeStarted -= pauseTimer;
        PowerupFreeze.FreezeTimeEnded -= resumeTimer;
        GameModule.gameEnded -= onGameEnded;
        GameModule.exitGame -= onGameEnded;
    }

}
