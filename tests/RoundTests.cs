/*
 * Checks a round's life cycle through GameModule's static events and the game state machine. The
 * tests cover starting, pausing, resuming and ending a round, the first launch, and reloading the
 * scene from post-game. They also check that destroyed objects stop answering round events.
 * RecordRoundEvents subscribes to the five events and returns the list that they fill.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
    static List<string> RecordRoundEvents()
    {
        var events = new List<string>();
        // The handlers are added to static events, so the list records everything from this call
        // onward.
        GameModule.gameStarting += () => events.Add("starting");
        GameModule.gamePaused += () => events.Add("paused");
        GameModule.gameResumed += () => events.Add("resumed");
        GameModule.gameEnded += () => events.Add("ended");
        GameModule.exitGame += () => events.Add("exit");
        return events;
    }

    [Fact]
    public void ARoundStartsPausesResumesAndEndsInPostGame()
    {
        Scene.BootToMenu();
        var events = RecordRoundEvents();
        Player player = GameModule.instance.players[0];

        // Play enters the play state and gives the player a controller group. Pausing takes the
        // group away, and resuming gives it back.
        EventManager.TriggerEvent(ValvorioEvent.Play);
        Assert.Same(GameState.playGameState, ValvorioGame.Instance.currentState);
        Assert.Same(TopGameState.anyGameState, TopGameState.Instance.currentState);
        Assert.NotNull(player.controllerGroup);

        EventManager.TriggerEvent(ValvorioEvent.Back);
        Host.RunSeconds(1f);
        Assert.Same(GameState.pauseGameState, ValvorioGame.Instance.currentState);
        Assert.True(GameModule.isGamePaused());
        Assert.Null(player.controllerGroup);

        EventManager.TriggerEvent(ValvorioEvent.Back);
        Host.RunSeconds(1f);
        Assert.False(GameModule.isGamePaused());
        Assert.NotNull(player.controllerGroup);

        // Death removes the controller at once. The wait lasts between 1.5 s and 1.8 s before
        // post-game, where the character is gone.
        EventManager.TriggerEvent(ValvorioEvent.PlayerDeath);
        Assert.Same(GameState.endGameWaitState, ValvorioGame.Instance.currentState);
        Assert.Null(player.controllerGroup);
        Host.RunSeconds(1.5f);
        Assert.Same(GameState.endGameWaitState, ValvorioGame.Instance.currentState);
        Host.RunSeconds(0.3f);
        Assert.Same(GameState.postGameState, ValvorioGame.Instance.currentState);
        Assert.Same(TopGameState.anyMenuState, TopGameState.Instance.currentState);
        Assert.Null(player.characterGameObject);
        // The five events come once each, in this order.
        Assert.Equal(new[] { "starting", "paused", "resumed", "ended", "exit" }, events);
    }

    [Fact]
    public void OnFirstLaunchTheRoundStartsOnceTheSceneIsLoaded()
    {
        // With no saved start count this is a first launch. The game state comes up at once, but
        // the round starts only after the scene has loaded over the next frames.
        Scene.Boot();
        var events = RecordRoundEvents();
        Assert.Same(TopGameState.anyGameState, TopGameState.Instance.currentState);
        Assert.Empty(events);

        Host.RunFrames(5);

        Assert.Equal(new[] { "starting" }, events);
        Assert.NotNull(GameModule.instance.players[0].characterGameObject);
        Assert.NotNull(GameModule.instance.players[0].controllerGroup);
        Assert.Equal(1, Room.getLatestRoom().roomNumber);
    }

    [Fact]
    public void BackFromPostGameReloadsTheSceneForTheNextRound()
    {
        Scene.Boot();
        Host.RunFrames(5);
        Room firstRoom = Room.getLatestRoom();
        GameObject firstCharacter = GameModule.instance.players[0].characterGameObject;
        EventManager.TriggerEvent(ValvorioEvent.PlayerDeath);
        Host.RunSeconds(2f);

        // Back from post-game reloads the scene. The old room and character are destroyed, by
        // Unity's == null, and the new scene starts at room 1 in pre-game.
        EventManager.TriggerEvent(ValvorioEvent.Back);
        Host.RunSeconds(1f);

        Assert.Same(GameState.preGameState, ValvorioGame.Instance.currentState);
        Assert.True(firstRoom == null);
        Assert.True(firstCharacter == null);
        Assert.Equal(1, Room.getLatestRoom().roomNumber);
        var events = RecordRoundEvents();
        // Events recorded from this point show that Play starts exactly one round in the reloaded
        // scene.
        EventManager.TriggerEvent(ValvorioEvent.Play);
        Assert.Equal(new[] { "starting" }, events);
        Assert.NotNull(GameModule.instance.players[0].characterGameObject);

        EventManager.TriggerEvent(ValvorioEvent.PlayerDeath);
        Host.RunSeconds(2f);
        Assert.Same(GameState.postGameState, ValvorioGame.Instance.currentState);
    }

    [Fact]
    public void RoundObjectsOnceDestroyedNoLongerAnswerItsEvents()
    {
        Combat.Round();
        var wallAlert = new GameObject("WallAlert").AddComponent<WallAlert>();
        Host.Frame();
        // Destroying these objects and running a frame must remove their handlers.
        UnityEngine.Object.Destroy(wallAlert.gameObject);
        UnityEngine.Object.Destroy(GameModule.instance.GetComponent<StarRain>());
        UnityEngine.Object.Destroy(GameModule.instance.GetComponent<BouncyPowerupSpawner>());
        Host.Frame();

        new GameObject("Prop").AddComponent<BaseProp>().die();
        PowerupStarmode.StartPowerUp();
        // After that, a prop's death no longer counts for the spawner and star mode rains no
        // stars. The wall alert is also gone from both round events' invocation lists.
        Assert.Equal(0, BouncyPowerupSpawner.propCount);
        Assert.Null(GameObject.Find("StarRain(Clone)"));
        foreach (string roundEvent in new[] { "gameStarting", "gameEnded" })
            Assert.DoesNotContain(((Action)Combat.Static<GameModule>(roundEvent)).GetInvocationList(), d => d.Target is WallAlert);
    }

    [Fact]
    public void ARoundsModuleThatIsGoneNoLongerAnswersThePause()
    {
        Scene.Boot();
        Host.RunFrames(30);
        var events = RecordRoundEvents();
        // With the module destroyed, entering the pause state raises none of its events.
        UnityEngine.Object.Destroy(GameModule.instance.gameObject);
        Host.Frame();

        ValvorioGame.goToState(GameState.pauseGameState, false, true);
        Assert.Same(GameState.pauseGameState, ValvorioGame.Instance.currentState);
        Assert.Empty(events);
    }
}
