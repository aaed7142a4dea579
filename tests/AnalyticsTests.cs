using System;
using System.Linq;
using GameAnalyticsSDK.Wrapper;
using UnityEngine;
using Xunit;

public class AnalyticsTests : GameTest
{
    [Fact]
    public void FinishedRoundReportsItsProgressionWithTheScore()
    {
        Scene.AddContent();
        new GameObject("EventManager").AddComponent<EventManager>();
        // As GameInitialization.Awake: the managers, then analytics; GameModule then sets up the scores.
        WeaponManager.initialize();
        SuperWeaponManager.initialize();
        UpgradeManager.initialize();
        ValvorioAnalytics.initialize();
        GameScores.initialize();

        // Two doors broken (the doors are room content: their event is raised as NextRoomDoor.die does).
        int score = GameScores.currentScore + 2;
        var doorBroken = (Action<NextRoomDoor>)Combat.Static<NextRoomDoor>("doorBroken");
        doorBroken(null);
        doorBroken(null);
        // The wall or an enemy ends the round.
        EventManager.TriggerEvent(ValvorioEvent.PlayerDeath);
        // The round's listeners go, as GameModule.OnDestroy lets them go.
        GameScores.clearListeners();

        GA_Wrapper.RecordedEvent progression = GA_Wrapper.Events.Single(e => e.Kind == "progression");
        Assert.Equal("Complete", progression.Status);
        Assert.Equal("default", progression.Name);
        Assert.Equal(score, progression.Value);
        // As the SDK: the facade hands the event to the game's GA_Progression, which calls the wrapper.
        Assert.Equal("GA_Progression", progression.Caller);
    }
}
