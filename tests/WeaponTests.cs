/*
 * Tests choosing weapons in the shop and keeping ownership and the selection across restarts. Boot
 * loads weapon content before the menu scene, then adds dialogs and the weapon select panel.
 * Katana looks up its data by ID on every call, so it reflects whatever was loaded after a
 * Restart. One tap on a card centres it, and a second tap on the centred card selects an owned
 * weapon or asks the store for a locked one.
 */
using UnityEngine;
using static ShopContent;
using Xunit;

public class WeaponTests : GameTest
{
    static WeaponData Katana { get { return WeaponManager.getData(WeaponID.Katana); } }

    /// <summary>
    /// Weapons() must run before BootToMenu so the weapon data exists at boot.
    /// </summary>
    static void Boot()
    {
        Weapons();
        Scene.BootToMenu();
        DialogContent.Add();
        Panel<WeaponSelectUI>();
    }

    [Fact]
    public void ALockedWeaponIsRefusedAndAnOwnedOneIsSelectedAndSaved()
    {
        Boot();
        OpenShop(ValvorioEvent.WeaponSelect);
        Assert.Same(GameState.weaponSelectState, ValvorioGame.Instance.currentState);
        WeaponCard bat = WeaponCard(WeaponID.BatBaseball), katana = WeaponCard(WeaponID.Katana);
        Assert.Same(bat, WeaponSelectUI.centermostCard);
        Assert.Equal("SELECTED", Cost(bat));
        Assert.Same(MaterialSetLocked.lockedShader, ShaderOf(katana.GetComponentInChildren<WeaponVisual>()));

        katana.UI_onFullClick(); // a tap on another card centres it
        Host.RunSeconds(0.5f);
        Assert.Same(katana, WeaponSelectUI.centermostCard);
        katana.UI_onFullClick(); // a tap on the centred card plays it: not owned, so the store is asked, and it answers unpaid
        // An unpaid store answer shows no dialog note and leaves both ownership and the selection
        // unchanged.
        Assert.Empty(Notes());
        Assert.False(Katana.isOwned);
        Assert.Equal(WeaponID.BatBaseball, WeaponManager.selectedWeapon);

        Katana.isOwned = true; // as the prize machine grants it
        // Saving right after the grant puts ownership into the stored data that is checked after
        // the Restart below.
        WeaponManager.save();
        katana.UI_onFullClick();
        Assert.Equal(WeaponID.Katana, WeaponManager.selectedWeapon);
        Assert.Equal("SELECTED", Cost(katana));
        // One frame lets the player swap its held weapon before the name is checked.
        Host.Frame();
        Assert.Equal("Katana(Clone)", Object.FindObjectOfType<PlayerCharacter>().GetComponentInChildren<Weapon>().name); // the player holds it
        Assert.NotSame(MaterialSetLocked.lockedShader, ShaderOf(katana.GetComponentInChildren<WeaponVisual>()));

        Restart();
        Boot();
        Assert.True(Katana.isOwned);
        Assert.Equal(WeaponID.Katana, WeaponManager.selectedWeapon);
    }

    [Fact]
    public void SuspendingSavesOwnershipAndASavedWeaponWithoutDataFallsBackToTheBat()
    {
        Boot();
        WeaponManager.selectedWeapon = WeaponID.Katana;
        Katana.isOwned = true;
        // Suspending the app is the only save trigger before this Restart.
        Host.Pause(true);

        Restart();
        Boot();
        Assert.True(Katana.isOwned);
        Assert.Equal(WeaponID.Katana, WeaponManager.selectedWeapon);

        Restart();
        // Booting without Weapons() leaves no data for the katana, so Katana is null and the saved
        // katana selection falls back to the bat.
        Scene.BootToMenu();
        Assert.Null(Katana);
        Assert.Equal(WeaponID.BatBaseball, WeaponManager.selectedWeapon);
    }
}
