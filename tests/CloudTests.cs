using System;
using System.Collections.Generic;
using Pribetor.CloudOnce;
using UnityEngine;
using Xunit;

public class CloudTests : GameTest, IDisposable
{
    readonly GameObject module;

    public CloudTests()
    {
        Cloud.Reset();
        ValvorioLeaderBoards.isInitialized = false;
        new GameObject("EventManager").AddComponent<EventManager>();
        module = new GameObject("GameModule");
    }

    // Signing out lets go of the static events the achievements listen to; the scores' listeners go too.
    void IDisposable.Dispose()
    {
        Cloud.SignOut();
        Cloud.Reset();
        GameScores.clearListeners();
        Dispose();
    }

    [Fact]
    public void StoredHighScoreIsSubmittedOnceAfterSignIn()
    {
        GameScores.initialize();
        GameScores.setHiScore(1200);
        var leaderBoards = module.AddComponent<ValvorioLeaderBoards>();
        Host.RunFrames(1);
        Assert.False(Cloud.IsSignedIn);

        leaderBoards.signIn();
        // The next launch signs in again by itself (autoLogin) and sends nothing more.
        Cloud.SignOut();
        new GameObject("NextLaunch").AddComponent<ValvorioLeaderBoards>();
        Host.RunFrames(1);

        Assert.True(Cloud.IsSignedIn);
        Assert.Equal(new List<long> { 1200 }, Cloud.SubmittedScores[Leaderboards.LeaderBoard.ToString()]);
        // The high score is static (loaded once): back to a fresh save's for the next test.
        GameScores.setHiScore(0);
    }

    [Fact]
    public void ReachingAnAchievementsTargetUnlocksIt()
    {
        Scene.AddContent();
        UpgradeManager.initialize();
        module.AddComponent<ValvorioAchievements>();
        module.AddComponent<ValvorioLeaderBoards>().signIn();
        Host.RunFrames(2);

        // The upgrade shop buys one level: the target of one upgrade is reached.
        UpgradeManager.upgrades[0].levelUp();

        Assert.Equal(new[] { Achievements.UpgradePowerUp.ToString() }, Cloud.UnlockedAchievements);
    }
}
