/*
 * Checks app suspension through host focus and pause calls. Losing focus and pausing saves owned
 * weapons and coins, so they come back after a Restart. The suspend and resume events fire once
 * per leave and once per return, however the focus and pause changes interleave.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SuspensionTests : GameTest
{
    [Fact]
    public void LeavingTheAppSavesOwnedWeaponsAndCoins()
    {
        Scene.BootToMenu();
        WeaponManager.getData(WeaponID.Hammer).isOwned = true;
        PlayerGameData.activeInstance.coinWallet.coins = 250;

        Host.Focus(false);
        Host.Pause(true);

        Restart();
        Scene.BootToMenu();
        Assert.True(WeaponManager.getData(WeaponID.Hammer).isOwned);
        Assert.Equal(250, PlayerGameData.activeInstance.coinWallet.coins);
    }

    [Fact]
    public void SuspendAndResumeAreRaisedOncePerLeaveAndReturn()
    {
        Scene.BootToMenu();
        var heard = new List<string>();
        AppSuspension.suspendingAppEvent += () => heard.Add("suspend");
        AppSuspension.resumingAppEvent += () => heard.Add("resume");

        Host.Focus(true);
        Host.Focus(false);
        Host.Pause(true);
        Host.Pause(false);
        Host.Focus(true);
        Host.Pause(true);

        // Six host changes give only three events: a repeated leave or return adds nothing.
        Assert.Equal(new[] { "suspend", "resume", "suspend" }, heard);
    }
}
