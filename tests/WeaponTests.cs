using UnityEngine;
using Xunit;

public class WeaponTests : GameTest
{
    static WeaponData Katana { get { return WeaponManager.getData(WeaponID.Katana); } }

    static string Cost(WeaponCard card) { return ((ValvorioLabel)card.Get("costLabel")).label.text; }

    static void Boot()
    {
        ShopContent.Weapons();
        Scene.BootToMenu();
        ShopContent.Dialogs();
        ShopContent.WeaponPanel();
    }

    [Fact]
    public void ALockedWeaponIsRefusedAndAnOwnedOneIsSelectedAndSaved()
    {
        Boot();
        ShopContent.OpenShop(ValvorioEvent.WeaponSelect);
        Assert.Same(GameState.weaponSelectState, ValvorioGame.Instance.currentState);
        WeaponCard bat = ShopContent.WeaponCard(WeaponID.BatBaseball), katana = ShopContent.WeaponCard(WeaponID.Katana);
        Assert.Same(bat, WeaponSelectUI.centermostCard);
        Assert.Equal("SELECTED", Cost(bat));
        Assert.Same(MaterialSetLocked.lockedShader, ShopContent.ShaderOf(katana.GetComponentInChildren<WeaponVisual>()));

        katana.UI_onFullClick(); // a tap on another card centres it
        Host.RunSeconds(0.5f);
        Assert.Same(katana, WeaponSelectUI.centermostCard);
        katana.UI_onFullClick(); // a tap on the centred card plays it: not owned, no store product
        Assert.Equal(new[] { "WEAPON LOCKED" }, ShopContent.Notes());
        Assert.Equal(WeaponID.BatBaseball, WeaponManager.selectedWeapon);

        Katana.isOwned = true; // as the prize machine grants it
        WeaponManager.save();
        katana.UI_onFullClick();
        Assert.Equal(WeaponID.Katana, WeaponManager.selectedWeapon);
        Assert.Equal("SELECTED", Cost(katana));
        Host.Frame();
        Assert.Equal("Katana(Clone)", Object.FindObjectOfType<PlayerCharacter>().GetComponentInChildren<Weapon>().name); // the player holds it
        Assert.NotSame(MaterialSetLocked.lockedShader, ShopContent.ShaderOf(katana.GetComponentInChildren<WeaponVisual>()));

        Restart();
        Boot();
        Assert.True(Katana.isOwned);
        Assert.Equal(WeaponID.Katana, WeaponManager.selectedWeapon);
        Host.RunSeconds(0.5f);
        Assert.Equal(WeaponID.Katana, WeaponSelectUI.centermostCard.weaponID); // the panel opens on the selection
    }

    [Fact]
    public void SuspendingSavesOwnershipAndASavedWeaponWithoutDataFallsBackToTheBat()
    {
        Boot();
        WeaponManager.selectedWeapon = WeaponID.Katana;
        Katana.isOwned = true;
        Host.Pause(true);

        Restart();
        Boot();
        Assert.True(Katana.isOwned);
        Assert.Equal(WeaponID.Katana, WeaponManager.selectedWeapon);

        Restart();
        Scene.BootToMenu();
        Assert.Null(Katana);
        Assert.Equal(WeaponID.BatBaseball, WeaponManager.selectedWeapon);
    }
}
