using UnityEngine;
using System;

/// <summary>
/// Timed party mode; the timer pauses during freeze and the mode ends with the game.
/// </summary>
public class Frenzy : MonoBehaviour {

    /// <summary>
    /// Gets or sets the duration level.
    /// </summary>
    /// <value>The duration level.</value>
	public static int durationLevel;

    public static event Action FrenzyStarted;
    public static event Action FrenzyEnded;

    private static Frenzy m_instance;

    private bool inFrenzy;

    private Timer frenzyTimer;

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake ()
    {
        PowerupFreeze.FreezeTimeStarted += pauseTimer;
        PowerupFreeze.FreezeTimeEnded += resumeTimer;
        GameModule.gameEnded += onGameEnd;
        // Leaving the game ends party mode the same way finishing does.
        GameModule.exitGame += onGameEnd;

        m_instance = this;
        frenzyTimer = gameObject.AddComponent<Timer>();
    }

    void OnDestroy() {
        m_instance = null;
        PowerupFreeze.FreezeTimeStarted -= pauseTimer;
        PowerupFreeze.FreezeTimeEnded -= resumeTimer;
        GameModule.gameEnded -= onGameEnd;
        GameModule.exitGame -= onGameEnd;
    }

    /// <summary>
    /// Pauses the timer.
    /// </summary>
    void pauseTimer ()
    {
        if (inFrenzy)
        {
            // Pauses only during party mode, so freeze cannot pause an idle timer.
            frenzyTimer.pause();
        }
    }

    /// <summary>
    /// Resumes the timer.
    /// </summary>
    void resumeTimer ()
    {
        if (inFrenzy)
        {
            frenzyTimer.resume();
        }
    }

    void onGameEnd() {
        EndFrenzy();
    }

    /// <summary>
    /// Determines whether this instance is in frenzy.
    /// </summary>
    /// <returns><c>true</c> if this instance is in frenzy; otherwise, <c>false</c>.</returns>
	public static bool isInFrenzy() {
		if (m_instance == null)
		{
			return false;
		}
		return m_instance.inFrenzy;
	}



    /// <summary>
    /// Forces the frenzy enter.
    /// </summary>
	public static void ForceFrenzyEnter() {
        if (m_instance == null)
        {
            Debug.LogError("FRENZY COMPONENT NOT ADDED");
            return;
        }

        // Ending first fires FrenzyEnded before the restart, so listeners see an end then a start.
        if (m_instance.inFrenzy)
        {
            m_instance.EndFrenzy();
        }
            m_instance.StartFrenzy();
	}

    /// <summary>
    /// Starts the frenzy.
    /// </summary>
    void StartFrenzy ()
    {
        inFrenzy = true;
        // Throws when FrenzyStarted has no subscriber.
        FrenzyStarted();
        EffectText.slamIn("PARTY TIME");
        frenzyTimer.resetClear();
        // Length is 5 seconds plus 1 per durationLevel, e.g. level 3 gives 8 seconds.
        frenzyTimer.setTimer (BouncyPowerupSpawner.POWERUPS_BASE_DURATION + durationLevel * BouncyPowerupSpawner.POWERUPS_UPGRADE_STEP, EndFrenzy, false);
    }

    /// <summary>
    /// Ends the frenzy.
    /// </summary>
    private void EndFrenzy() {

        // Guard keeps FrenzyEnded from firing twice when the timer and a game end both end it.
        if (!inFrenzy)
            return;

        inFrenzy = false;

        FrenzyEnded();
        frenzyTimer.resetClear();
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.F)) {
            // The F key starts party mode without the running-state check in ForceFrenzyEnter.
            StartFrenzy();
        }
    }
}
