/*
 * Drives the prize machine from the post-game menu. Tests save a shuffle bag whose next draw is a
 * chosen prize kind, give coins and press the win prize button through the event manager. They
 * then advance time so the drawer opens. The checks cover the coin cost, the saved bag and its
 * cursor, the prize label and the buttons shown, and whether a prize is granted once and survives
 * a restart.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PrizeMachineTests : GameTest
{
    /// <summary>
    /// Set by EnterWinPrize on each call, so it refers to the label of the machine entered last.
    /// </summary>
    static ValvorioLabel prizeName;

    /// <summary>Test data: a locked free character and an unowned weapon to win; then a later launch.</summary>
    static void Boot()
    {
        // Budo and Katana are given their ids and names so that seed 0 wins them and the label
        // reads BUDO or KATANA.
        var budo = Scene.Prefab<CharacterDataComponent>("CharacterSelectors/Budo");
        budo.id = CharacterID.Budo;
        budo.displayName = "Budo";
        var katana = Scene.Prefab<WeaponData>("WeaponData/Katana");
        katana.weaponID = WeaponID.Katana;
        katana.displayName = "Katana";
        Scene.HeldWeapon(PlayerWeaponSelector.KATANA);
        Scene.BootToMenu();
    }

    /// <summary>The machine in the win prize state, entered from the post-game menu with coins to play.</summary>
    static WinPrizeStateUI EnterWinPrize(int coins)
    {
        Boot();
        WinPrizeStateUI machine = EconomyContent.PrizeMachine();
        prizeName = (ValvorioLabel)machine.Get("prizeNameLabel");
        CoinWallet.giveCoinsGeneric(coins);
        EconomyContent.EnterFromPostGame(ValvorioEvent.WinPrize, GameState.winPrizeState);
        return machine;
    }

    /// <summary>A saved bag whose next draw is the given kind.</summary>
    static void NextDraw(PrizeType type)
    {
        // The bag holds seven kinds: two character, two weapon and three token prizes. Removing
        // one of the chosen kind and putting it in front keeps those counts and makes it the entry
        // at cursor 0.
        var kinds = new List<PrizeType> { PrizeType.CharacterPrize, PrizeType.CharacterPrize, PrizeType.WeaponPrize, PrizeType.WeaponPrize, PrizeType.TokenPrize, PrizeType.TokenPrize, PrizeType.TokenPrize };
        kinds.Remove(type);
        kinds.Insert(0, type);
        var bag = DataContainer.create<PrizeShuffleDataContainer>("PrizeBagData");
        bag.shuffleBag = kinds.ToArray();
        // A roll from cursor 0 reads index 0, and the first test shows that the cursor reads 6
        // afterwards.
        bag.cursor = 0;
        bag.save();
    }

    /// <summary>The win prize button; the seed picks the prize within the kind drawn (0: Budo, Katana).</summary>
    static void Roll(int seed = 0)
    {
        // Seeding Unity's random generator before pressing the button makes the prize within the
        // drawn kind repeatable.
        Random.seed = seed;
        EventManager.TriggerEvent(ValvorioEvent.WinPrize);
    }

    static PrizeShuffleDataContainer SavedBag() { return DataContainer.create<PrizeShuffleDataContainer>("PrizeBagData"); }

    static int Tokens { get { return ShopContent.Wallet.tokens; } }

    static bool Shown(WinPrizeStateUI machine, string button) { return ((ValvorioButton)machine.Get(button)).gameObject.activeSelf; }

    [Fact]
    public void ARollCosts100CoinsAndTheOpenedDrawerGrantsTheTokensAndOffersARerollWhileCoinsLast()
    {
        NextDraw(PrizeType.TokenPrize);
        WinPrizeStateUI machine = EnterWinPrize(250);
        Roll();
        // Each roll takes 100 coins, so 250 becomes 150, and the saved coins container already
        // holds the new amount.
        Assert.Equal(150, DataContainer.create<IntContainer>("coins").data);
        int won = ((WinPrizeStateUI.TokenPrize)WinPrizeStateUI.lastRolledPrize).tokenCount;
        // A count of one reads TOKEN, and any other count reads TOKENS.
        Assert.Equal(won + (won == 1 ? " TOKEN" : " TOKENS"), prizeName.label.text);
        Assert.Equal(6, SavedBag().cursor);
        // The tokens are granted only when the drawer opens, which is after 3 s and by 8 s.
        Host.RunSeconds(3f);
        Assert.Equal(0, Tokens);

        Host.RunSeconds(5f);
        Assert.Equal(won, Tokens);
        // With 150 coins left, enough for another roll, the reroll button is offered.
        Assert.True(Shown(machine, "rerollButton") && Shown(machine, "playAsButton"));

        // Forward goes back to the win prize button and hides the reroll.
        EventManager.TriggerEvent(ValvorioEvent.Forward);
        Assert.True(Shown(machine, "winPrizeButton") && !Shown(machine, "rerollButton"));
        Roll();
        Host.RunSeconds(8f);
        // The second roll leaves 50 coins, short of 100. After the drawer opens no reroll is
        // offered, but play-as still is.
        Assert.Equal(50, PlayerGameData.activeInstance.coinWallet.coins);
        Assert.False(Shown(machine, "rerollButton"));
        Assert.True(Shown(machine, "playAsButton"));
    }

    [Fact]
    public void ANewBagHoldsTwoCharactersTwoWeaponsAndThreeTokenSetsAndCarriesOnAfterAReload()
    {
        EnterWinPrize(200);
        Roll();
        PrizeShuffleDataContainer bag = SavedBag();
        // Grouped by kind in key order, the new bag holds two, two and three, and one roll has
        // moved its cursor to 5.
        Assert.Equal(new[] { 2, 2, 3 }, bag.shuffleBag.GroupBy(t => t).OrderBy(g => g.Key).Select(g => g.Count()));
        Assert.Equal(5, bag.cursor);

        // After a restart the saved bag is loaded, not replaced. The next roll moves the cursor on
        // to 4, and the last slot still matches.
        Restart();
        EnterWinPrize(0);
        Roll();
        Assert.Equal(4, SavedBag().cursor);
        Assert.Equal(bag.shuffleBag[6], SavedBag().shuffleBag[6]);
    }

    [Fact]
    public void LeavingBeforeTheDrawerOpensGrantsThePrizeOnce()
    {
        NextDraw(PrizeType.TokenPrize);
        EnterWinPrize(100);
        Roll();
        int won = ((WinPrizeStateUI.TokenPrize)WinPrizeStateUI.lastRolledPrize).tokenCount;
        // Going back before the drawer opens returns to the post-game menu and grants the prize
        // then. The later 8 s add nothing.
        EventManager.TriggerEvent(ValvorioEvent.Back);
        Host.RunSeconds(1f);
        Assert.Same(GameState.postGameState, ValvorioGame.Instance.currentState);
        Assert.Equal(won, Tokens);
        Host.RunSeconds(8f);
        Assert.Equal(won, Tokens);
    }

    [Fact]
    public void AWonWeaponIsOwnedAndPlayAsSelectsItBothSurvivingAReload()
    {
        NextDraw(PrizeType.WeaponPrize);
        EnterWinPrize(100);
        Roll(0);
        // Weapon and character names are shown in upper case.
        Assert.Equal("KATANA", prizeName.label.text);
        Host.RunSeconds(8f);
        // Play-as goes to the pre-game state with the won weapon. After the restart, both
        // ownership and selection are read back from saved data.
        EventManager.TriggerEvent(ValvorioEvent.Play);
        Host.RunSeconds(1f);
        Assert.Same(GameState.preGameState, ValvorioGame.Instance.currentState);

        Restart();
        Boot();
        Assert.True(WeaponManager.getData(WeaponID.Katana).isOwned);
        Assert.Equal(WeaponID.Katana, WeaponManager.selectedWeapon);
    }

    [Fact]
    public void AWonCharacterIsUnlockedAndSaved()
    {
        NextDraw(PrizeType.CharacterPrize);
        EnterWinPrize(100);
        Roll(0);
        Assert.Equal("BUDO", prizeName.label.text);
        Host.RunSeconds(8f);

        Restart();
        NextDraw(PrizeType.CharacterPrize);
        WinPrizeStateUI machine = EnterWinPrize(100);
        Assert.True(CharacterSelector.getCharacterData("Budo").isUnlocked);
        Roll(0); // every free character is owned now: the draw gives one again
        var again = (WinPrizeStateUI.CharacterPrize)WinPrizeStateUI.lastRolledPrize;
        // With Budo already unlocked, the character prize is not a new unlock, yet its name is
        // still shown and play-as is offered.
        Assert.False(again.isNewUnlock);
        Host.RunSeconds(8f);
        Assert.Equal(again.character.displayName.ToUpper(), prizeName.label.text);
        Assert.True(Shown(machine, "playAsButton"));
    }

    [Fact]
    public void RollCostsAFlat100WithTheDoublerOn()
    {
        new GameObject("EventManager").AddComponent<EventManager>();
        // The wallet and the coin doubler are set directly, with only an event manager in the
        // scene.
        PlayerGameData.activeInstance.coinWallet.coins = 300;
        CoinDoubler.isEnabled = true;
        GameState.winPrizeState.enter();
        EventManager.TriggerEvent(ValvorioEvent.WinPrize);

        // The doubler does not double the cost: 300 becomes 200, both in the wallet and in the
        // saved coins container.
        Assert.Equal(200, PlayerGameData.activeInstance.coinWallet.coins);
        Assert.Equal(200, DataContainer.create<IntContainer>("coins").data);
    }
}
