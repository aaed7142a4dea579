/*
 * Tests the in-app store. OpenStore loads one buyable katana and Ninja character, the dialog
 * content and a back stack, and initializes the weapon and character data. It then creates
 * ValvorioUnibillStore, which parses its catalogue into products. Purchases go through
 * UIPurchaseDispatcher, and Buy first marks the product paid on the host, so a request without
 * that mark fails. The checks cover the parsed catalogue, unpaid purchases and a restore that
 * grant nothing, and paid purchases that grant coins, unlocks, selection and the coin doubler and
 * stay on record across a Restart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
    /// <summary>
    /// What the store finds when ValvorioGame makes it: the weapons and characters loaded (one of each
    /// to buy), and the notice dialog that a purchase or a restore shows.
    /// </summary>
    static void OpenStore()
    {
        Scene.AddContent();
        Scene.Prefab<WeaponData>("WeaponData/Katana").weaponID = WeaponID.Katana;
        var ninja = Scene.Prefab<CharacterDataComponent>("CharacterSelectors/Ninja");
        ninja.id = CharacterID.Ninja;
        ninja.characterGroup = CharacterGroup.BuyOnly;
        DialogContent.Add();
        new GameObject("BackStack").AddComponent<BackStack>();

        // The weapon and character data are loaded before the store is made, so it can match its
        // katana and Ninja products against them.
        WeaponManager.initialize();
        CharacterSelector.load();
        new GameObject("Store").AddComponent<ValvorioUnibillStore>();
    }

    static void Buy(ValvorioProduct product)
    {
        // Marks the product paid on the host before requesting it; without this mark the request
        // fails, as the unpaid test shows.
        Unibiller.HostMarkPaid(product.productID);
        UIPurchaseDispatcher.requestPurchase(product);
    }

    [Fact]
    public void CatalogueParsesIntoTheGamesProducts()
    {
        OpenStore();

        var coinPacks = ValvorioUnibillStore.productsAvailable.OfType<ValvorioProduct.CoinPack>();
        // Coin pack amounts are compared sorted, so the catalogue's order does not matter.
        Assert.Equal(new[] { 125, 275, 3200 }, coinPacks.Select(p => p.coinAmount).OrderBy(n => n));
        // The price pattern accepts either decimal separator.
        Assert.Matches(@"^USD 2[.,]99$", ValvorioUnibillStore.findCoinDoublerProduct().userDisplayablePrice);
        Assert.Equal(CharacterID.Ninja, ((ValvorioProduct.CharacterUnlockPack)ValvorioUnibillStore.findMatchingProduct(CharacterID.Ninja)).characterToUnlock);
        Assert.Equal(WeaponID.Katana, ((ValvorioProduct.WeaponUnlockPack)ValvorioUnibillStore.findMatchingProduct(WeaponID.Katana)).weaponToUnlock);
        // Products of characters and weapons that are not loaded are left out.
        Assert.Equal(6, ValvorioUnibillStore.productsAvailable.Count);
    }

    [Fact]
    public void UnpaidPurchaseFailsAndRestoreGrantsNothing()
    {
        OpenStore();

        // Iterates a copy of the product list while every product is requested unpaid.
        foreach (ValvorioProduct product in ValvorioUnibillStore.productsAvailable.ToArray())
            UIPurchaseDispatcher.requestPurchase(product);
        new GameObject("Restore").AddComponent<UIRestoreDispatcher>().UI_onInput();

        // With nothing paid, the requests and the restore leave coins at zero and nothing unlocked
        // or enabled.
        Assert.Equal(0, PlayerGameData.activeInstance.coinWallet.coins);
        Assert.False(CharacterSelector.getCharacterData("Ninja").isUnlocked);
        Assert.False(WeaponManager.getData(WeaponID.Katana).isOwned);
        Assert.False(CoinDoubler.isEnabled);
        Assert.False(ValvorioUnibillStore.hasPlayerMadeAnyPurchasesEver());
    }

    [Fact]
    public void PaidPurchasesGrantCoinsUnlocksThatSelectWhatTheyUnlockAndTheDoublerAndStayOnRecord()
    {
        OpenStore();
        CoinWallet wallet = PlayerGameData.activeInstance.coinWallet;

        Buy(ValvorioUnibillStore.productsAvailable.OfType<ValvorioProduct.CoinPack>().Single(p => p.coinAmount == 275));
        Buy(ValvorioUnibillStore.findMatchingProduct(CharacterID.Ninja));
        Buy(ValvorioUnibillStore.findMatchingProduct(WeaponID.Katana)); // the weapon screen was never opened
        Buy(ValvorioUnibillStore.findCoinDoublerProduct());

        Assert.Equal(275, wallet.coins);
        // Character data is read again before the checks, so the unlock and the selection must
        // come through that load.
        CharacterSelector.load();
        Assert.True(CharacterSelector.getCharacterData("Ninja").isUnlocked);
        Assert.Equal("Ninja", CharacterSelector.selectedCharacter);
        Assert.True(WeaponManager.getData(WeaponID.Katana).isOwned);
        Assert.Equal(WeaponID.Katana, WeaponManager.selectedWeapon);
        Assert.True(CoinDoubler.isEnabled);
        Assert.True(ValvorioUnibillStore.hasPlayerMadeAnyPurchasesEver());
        // The store keeps its record: the next start still counts the purchases.
        Restart();
        // After the Restart a new store is made, and it still reports the earlier purchases.
        OpenStore();
        Assert.True(ValvorioUnibillStore.hasPlayerMadeAnyPurchasesEver());
    }
}
