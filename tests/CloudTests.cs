using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Trollpants.CloudOnce;
using UnityEngine;
using Xunit;

public class CloudTests : GameTest
{
    readonly GameObject module;

    public CloudTests()
    {
        new GameObject("EventManager").AddComponent<EventManager>();
        module = new GameObject("GameModule");
    }

    [Fact]
    public void StoredHighScoreIsSubmittedOnceAfterSignIn()
    {
        GameScores.initialize();
        // The score is stored before any leaderboard component exists, so it must be sent from
        // storage.
        GameScores.setHiScore(1200);
        var leaderBoards = module.AddComponent<ValvorioLeaderBoards>();
        Host.RunFrames(1);
        // Nothing signs in by itself on a first launch.
        Assert.False(Cloud.IsSignedIn);

        leaderBoards.signIn();
        // The next launch signs in again by itself (autoLogin) and sends nothing more.
        Cloud.SignOut();
        new GameObject("NextLaunch").AddComponent<ValvorioLeaderBoards>();
        Host.RunFrames(1);

        Assert.True(Cloud.IsSignedIn);
        // Exactly one submission of 1200, although sign-in happened twice.
        Assert.Equal(new List<long> { 1200 }, Cloud.SubmittedScores[Leaderboards.LeaderBoard.ToString()]);
    }

    [Fact]
    public void ReachingAnAchievementsTargetUnlocksIt()
    {
        Scene.AddContent();
        UpgradeManager.initialize();
        module.AddComponent<ValvorioAchievements>();
        module.AddComponent<ValvorioLeaderBoards>().signIn();
        // Two frames let the achievements and sign-in finish setting up before the upgrade.
        Host.RunFrames(2);

        // The upgrade shop buys one level: the target of one upgrade is reached.
        UpgradeManager.upgrades[0].levelUp();

        // Only that one achievement unlocks.
        Assert.Equal(new[] { Achievements.UpgradePowerUp.ToString() }, Cloud.UnlockedAchievements);
    }

    [Fact]
    public void ARefusedSignInClosesTheWaitDialogAtOnceAndIsNotRemembered()
    {
        DialogContent.Add();
        module.AddComponent<ValvorioLeaderBoards>();
        Host.RunFrames(1);
        Cloud.HostSignInFails = true;

        // Asking for the leaderboards while signed out opens the wait dialog.
        EventManager.TriggerEvent(ValvorioEvent.Leaderboards);
        Assert.NotNull(DialogContent.Open<ValvorioWaitDialogUI>());
        Host.RunSeconds(1f); // the dialog's own timer gives up after 3 s

        Assert.Null(DialogContent.Open<ValvorioWaitDialogUI>());
        Assert.False(Cloud.IsSignedIn);
        // The failed attempt leaves autoLogin off, so the next launch will not try again.
        Assert.False(DataContainer.create<BoolContainer>("autoLogin").data);
    }

    [Fact]
    public void SignInButtonsOfAMenuThatIsGoneAreLetGo()
    {
        // The buttons are made in a separate method so no local in this test keeps them reachable.
        WeakReference[] buttons = MenuButtonsMadeAndDestroyed();
        Host.RunFrames(1);
        // Signing in after they are gone raises the event the buttons listened to; if they were
        // still subscribed, they would stay alive.
        Cloud.SignIn();

        GC.Collect();
        GC.WaitForPendingFinalizers();
        Assert.DoesNotContain(buttons, button => button.IsAlive);
    }

    /// <summary>
    /// Without inlining, the method's locals cannot keep the buttons alive into the caller's frame.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static WeakReference[] MenuButtonsMadeAndDestroyed()
    {
        var menu = new GameObject("Menu");
        // Inactive while wiring, so the buttons wake with their fields set.
        menu.SetActive(false);
        var logout = menu.AddComponent<AndroidLogoutButton>().Set("table", menu.AddComponent<UITable>());
        logout.objects = new[] { new GameObject("Logout") };
        var login = menu.AddComponent<LoginOrLeaderboardsButton>();
        login.Set("leaderboards", login.Child<UISprite>("Leaderboards")).Set("login", login.Child<UISprite>("Login"));
        menu.SetActive(true);
        UnityEngine.Object.Destroy(menu);
        return new[] { new WeakReference(logout), new WeakReference(login) };
    }
}
