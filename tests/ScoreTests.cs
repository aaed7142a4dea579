/*
 * Drives rounds through the game's states and checks the scoring that results. Each broken door
 * adds one point. A round ended by a player death reaches the post-game state and raises the high
 * score only when it is beaten. Room and kill counts from a round add to lifetime totals that
 * survive a Restart. Within a round the helpers run in the order StartRound, BreakDoor, EndRound,
 * and Restart between rounds checks what was saved.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ScoreTests : GameTest
{
    /// <summary>A later launch straight into a round, on room bodies that can be entered past the first room.</summary>
    static void StartRound()
    {
        Scene.BootToMenu();
        ValvorioGame.goToState(GameState.playGameState);
        Host.RunFrames(3);
    }

    /// <summary>The current room's door breaks, as its health does at zero.</summary>
    static void BreakDoor() { RoomTests.Door(Room.getLatestRoom()).die(); }

    /// <summary>
    /// Ends the round with the death event and waits two seconds of game time. It asserts the
    /// post-game state, so callers check scores only after the round's end has been handled.
    /// </summary>
    static void EndRound()
    {
        EventManager.TriggerEvent(ValvorioEvent.PlayerDeath);
        Host.RunSeconds(2f);
        Assert.Same(GameState.postGameState, ValvorioGame.Instance.currentState);
    }

    [Fact]
    public void EachDoorScoresAPointAndABeatenHighScoreSurvivesAReload()
    {
        StartRound();
        BreakDoor();
        BreakDoor();
        Assert.Equal(2, GameScores.currentScore);
        // The high score is not raised while the round runs; EndRound is what lifts it to 2.
        Assert.Equal(0, GameScores.highscore);

        EndRound();
        Assert.Equal(2, GameScores.highscore);

        Restart();
        StartRound();
        Assert.Equal(2, GameScores.highscore);
        Assert.Equal(0, GameScores.currentScore);
        BreakDoor();
        // After the Restart one door gives 1, which does not beat the saved 2, so the high score
        // stays 2 and its change event never fires.
        int changes = 0;
        GameScores.highScoreChangedEvent += () => changes++;
        EndRound();
        Assert.Equal(2, GameScores.highscore);
        Assert.Equal(0, changes);
        Assert.Equal(2, DataContainer.create<IntContainer>("hiscore").data);
    }

    [Fact]
    public void ScoresSetUpTwiceStillCountADoorOnce()
    {
        StartRound();
        // A second set-up of the scores in the same round must not double the count: one door
        // still gives 1, not 2.
        GameScores.initialize();
        BreakDoor();
        Assert.Equal(1, GameScores.currentScore);
    }

    [Fact]
    public void RoomsAndKillsCountOnlyDuringARoundAndAddUpToSavedLifetimeTotals()
    {
        Scene.Boot(); // a first launch: straight into its round
        Host.RunFrames(3);
        BreakDoor();
        new GameObject("Enemy").AddComponent<EnemyHealth>().die();
        Assert.Equal(1, RoundStats.passedRoomCount);
        Assert.Equal(1, RoundStats.enemiesDestroyedByPlayer);

        EndRound();
        // A kill after the round has ended is not counted, so the round's kills stay at 1.
        new GameObject("Enemy").AddComponent<EnemyHealth>().die();
        Assert.Equal(1, RoundStats.enemiesDestroyedByPlayer);
        Assert.Equal(1, GameStats.cumulativeStats.roomsPassed);
        Assert.Equal(1, GameStats.cumulativeStats.enemiesKilled);

        Restart();
        StartRound();
        Assert.Equal(0, RoundStats.passedRoomCount);
        BreakDoor();
        BreakDoor();
        EndRound();
        // Lifetime rooms sum the rounds: 1 from the first round plus 2 from this one gives 3.
        // Kills stay at 1 because none were made here.
        Assert.Equal(3, GameStats.cumulativeStats.roomsPassed);
        Assert.Equal(1, GameStats.cumulativeStats.enemiesKilled);
    }
}
