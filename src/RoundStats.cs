using UnityEngine;

/// <summary>
/// Per-round counters that are reset when a round starts (GameModule.gameStarting) and handed to
/// listeners when the game state is exited.
/// </summary>
public static class RoundStats
{
    public static int passedRoomCount;

    public static int enemiesDestroyedByPlayer;

    #region Callbacks 
    public static event System.Action perRoundStatsRecordedEvent; // stats that are only counted per-round and not over the course of a lifetime
    public static event System.Action roomCountChangedEvent;
    public static event System.Action enemiesDestroyedChanged;
    #endregion Callbacks

    public static void initialize()
    {
        GameModule.gameStarting -= onRoundStart;
        GameModule.gameStarting += onRoundStart;
        TopGameState.anyGameState.exitStateEvent -= onRoundEnd;
        TopGameState.anyGameState.exitStateEvent += onRoundEnd;
    }

    /// <summary>
    /// Counting only happens between round start and end because the handlers are attached here and
    /// detached in onRoundEnd.
    /// </summary>
    private static void onRoundStart()
    {
        passedRoomCount = 0;
        enemiesDestroyedByPlayer = 0;

        Room.roomEnteredEvent -= onRoomEntered;
        Room.roomEnteredEvent += onRoomEntered;

        EnemyHealth.enemyKilledByPlayerEvent -= onEnemyKilledByPlayer;
        EnemyHealth.enemyKilledByPlayerEvent += onEnemyKilledByPlayer;
    }

    /// <summary>
    /// Handlers are detached before the event fires, so rooms or kills during the recording cannot
    /// change the totals.
    /// </summary>
    private static void onRoundEnd()
    {
        Room.roomEnteredEvent -= onRoomEntered;
        EnemyHealth.enemyKilledByPlayerEvent -= onEnemyKilledByPlayer;

        if (perRoundStatsRecordedEvent != null)
        {
            perRoundStatsRecordedEvent();
        }
    }

    /// <summary>
    /// The room index is ignored; every entry adds one, so entering the same room twice counts
    /// twice.
    /// </summary>
    private static void onRoomEntered(int _room)
    {
        passedRoomCount++;

        if (roomCountChangedEvent != null)
        {
            roomCountChangedEvent();
        }
    }

    private static void onEnemyKilledByPlayer()
    {
        enemiesDestroyedByPlayer++;

        if (enemiesDestroyedChanged != null)
        {
            enemiesDestroyedChanged();
        }
    }
}
