/*
 * Tests the upgrade shop by building its content and menu through the ShopContent helpers, opening
 * the shop with events, then tapping cards and checking tokens, levels, cost labels and the notes
 * shown. The first test buys Freeze up to its last level and checks that the result survives
 * Restart and a second Boot. The second checks that an active coin doubler and a maxed upgrade
 * sell nothing. The third builds a bare SlideCardHost to check which card it picks as centred.
 */
using UnityEngine;
using static ShopContent;
using Xunit;

public class UpgradeShopTests : GameTest
{
    /// <summary>
    /// Looked up on each access rather than stored, so after Restart and Boot it reads the reloaded
    /// data.
    /// </summary>
    static UpgradeClass Freeze { get { return UpgradeManager.getData(Powerup.Freeze); } }

    /// <summary>
    /// The upgrade prefabs are prepared before the scene boots, and the panel comes last, with a
    /// card host because upgrade cards slide.
    /// </summary>
    static void Boot()
    {
        Upgrades();
        Scene.BootToMenu();
        DialogContent.Add();
        Panel<UpgradeShopUI>(true);
    }

    [Fact]
    public void ABoughtUpgradeRaisesItsLevelAndPriceAndIsSaved()
    {
        Boot();
        // Set after Boot, because Wallet goes through the active player data.
        Wallet.tokens = 300; // what the player holds
        OpenShop(ValvorioEvent.UpgradeShop);
        UpgradeCard freeze = UpgradeCard(Powerup.Freeze);
        Tap(freeze); // centres it
        Host.RunSeconds(0.5f);
        Assert.Same(freeze, UpgradeShopUI.centeredUpgradeCard);
        // Prices run 100, 200, 300 for levels 0 to 2, so 300 tokens buy two levels: 300 - 100 =
        // 200, then 200 - 200 = 0.
        Assert.Equal("100", Cost(freeze));
        int upgrades = 0;
        UpgradeClass.newUpgradeEvent += () => upgrades++;

        Tap(freeze); // Play buys the next level
        Assert.Equal(1, Freeze.currentLevel);
        Assert.Equal(1, PowerupFreeze.durationLevel); // the power-up lasts longer
        Assert.Equal(200, Wallet.tokens);
        Assert.Equal("200", Cost(freeze));
        // Step 1 is the second of the four steps that LevelCard defines for the bar.
        Assert.Equal(1, ((ValvorioProgressBar)freeze.Get("levelBar")).step);
        Assert.Equal(1, upgrades);
        Tap(freeze); // the exact price is enough
        Assert.Equal(2, Freeze.currentLevel);
        Assert.Equal(0, Wallet.tokens);
        Assert.Equal("300", Cost(freeze));
        // With 0 tokens against a price of 300, a note is shown and the level stays at 2.
        Tap(freeze);
        Assert.Equal(new[] { "NOT ENOUGH TOKENS" }, Notes());
        Assert.Equal(2, Freeze.currentLevel);
        Wallet.tokens = 300;
        Tap(freeze); // the last level: the centred card's cost icon goes at once
        Assert.Equal("MAXIMUM", Cost(freeze));
        Assert.False(((Renderer)freeze.Get("costCoinRenderer")).enabled);

        // The second Boot rebuilds the scene, so these values can only come from saved data.
        Restart();
        Boot();
        Assert.Equal(3, Freeze.currentLevel);
        Assert.Equal(3, PowerupFreeze.durationLevel);
        Assert.Equal(0, Wallet.tokens);
    }

    [Fact]
    public void TheDoublerCardLeadsAndNothingIsSoldOnceItIsActiveOrAnUpgradeIsMaxed()
    {
        Boot();
        Wallet.tokens = 1000;
        OpenShop(ValvorioEvent.UpgradeShop);
        var doubler = Object.FindObjectOfType<CoinDoublerCard>();
        // Null because no upgrade card is centred while the doubler card leads.
        Assert.Null(UpgradeShopUI.centeredUpgradeCard); // the doubler card is centred first
        Tap(doubler); // Play on it asks the store, which answers unpaid
        Assert.False(CoinDoubler.isEnabled);
        CoinDoubler.isEnabled = true; // as its purchase does
        Assert.Equal("ACTIVE", Cost(doubler));
        // The product is marked paid, yet the tap must buy nothing, so no purchase is recorded.
        Unibiller.HostMarkPaid(ValvorioUnibillStore.findCoinDoublerProduct().productID);
        Tap(doubler); // active: nothing is sold again
        Assert.Empty(Notes());
        Assert.False(ValvorioUnibillStore.hasPlayerMadeAnyPurchasesEver());

        // Three level-ups take Freeze from 0 to 3, the last level seen in the first test.
        for (int i = 0; i < 3; i++) Freeze.levelUp();
        UpgradeCard freeze = UpgradeCard(Powerup.Freeze);
        Tap(freeze);
        Host.RunSeconds(0.5f);
        Assert.Equal("MAXIMUM", Cost(freeze));
        Assert.False(((Renderer)freeze.Get("costCoinRenderer")).enabled);
        Tap(freeze);
        Assert.Equal(3, Freeze.currentLevel);
        Assert.Equal(1000, Wallet.tokens);
        Assert.Empty(Notes());
    }

    [Fact]
    public void TheShopCardNearestTheCentreIsTheCentredOne()
    {
        var shelf = new GameObject("Shelf");
        // Inactive while the cards are added and placed, so their components wake only once
        // positions are set.
        shelf.SetActive(false);
        var host = shelf.AddComponent<SlideCardHost>();
        host.scrollView = shelf.AddComponent<UIScrollView>();
        host.centerer = shelf.AddComponent<UICenterOnChild>();
        var cards = new SlideCard[3];
        float[] x = { 9f, 3f, 1f }; // both later cards are nearer than the first, the last the nearest
        for (int i = 0; i < 3; i++)
        {
            cards[i] = host.Child<SlideCard>("Card" + i);
            cards[i].cachedTransform = cards[i].transform;
            cards[i].Set("scrollViewDragger", cards[i].gameObject.AddComponent<UIDragScrollView>());
            cards[i].transform.position = new Vector3(x[i], 0f, 0f);
        }
        shelf.SetActive(true);
        int changes = 0;
        host.centermostCardChangedEvent += () => changes++;
        host.initialize();
        Host.RunSeconds(0.5f);
        Assert.Equal(1, changes); // straight to the nearest, with no other card flagged on the way
        Assert.Same(cards[2], host.centermostCard);
        Assert.True(cards[2].isCentered && !cards[1].isCentered);
    }
}
