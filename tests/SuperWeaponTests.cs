/*
 * Tests the super weapon shop and the in-play super weapon button. Boot builds the Hammer and Bolt
 * visuals and the card, boots to the menu and makes a sliding-card panel. The shop tests spend
 * tokens through card taps, whose cost labels show the unlock, upgrade, select and maximum states.
 * They check that levels, the selection and tokens come back after a Restart. The play tests wire
 * a SuperWeaponButton by hand and drive it with room and round events, simulated time and a key
 * press.
 */
using UnityEngine;
using static ShopContent;
using Xunit;

public class SuperWeaponTests : GameTest
{
    /// <summary>
    /// These properties look the data up on each read, so after a Restart they return what the
    /// manager holds then.
    /// </summary>
    static SuperWeaponData Hammer { get { return SuperWeaponManager.getData(WeaponID.Hammer); } }
    static SuperWeaponData Bolt { get { return SuperWeaponManager.getData(WeaponID.Bolt); } }

    static void Boot()
    {
        SuperWeapons();
        Scene.BootToMenu();
        DialogContent.Add();
        // The panel's initialize is set to run after the game's initialization completes, and that
        // is when its cards are built.
        Panel<SuperWeaponSelectUI>(true);
    }

    [Fact]
    public void TokensUnlockAndUpgradeSuperWeaponsAndTheChoiceIsSaved()
    {
        Boot();
        Wallet.tokens = 30; // what the player holds
        OpenShop(ValvorioEvent.SuperWeaponSelect);
        SuperWeaponCard hammer = SuperCard(WeaponID.Hammer), bolt = SuperCard(WeaponID.Bolt);
        Assert.Same(hammer, SuperWeaponSelectUI.centeredCard); // the default, owned from level 1
        Assert.Equal("UPGRADE 20", Cost(hammer));

        // Tapping the centred, selected Hammer upgrades it: 30 - 20 leaves 10 tokens, and the
        // level goes from 1 to 2.
        Tap(hammer); // Play on the selected one upgrades it
        Assert.Equal(2, Hammer.currentLevel);
        Assert.Equal(10, Wallet.tokens);
        Assert.Equal("UPGRADE 30", Cost(hammer));
        // The next upgrade costs 30 but only 10 tokens are held, so a single note is shown and
        // neither the level nor the tokens change.
        Tap(hammer);
        Assert.Equal(new[] { "NOT ENOUGH TOKENS" }, Notes());
        Assert.Equal(2, Hammer.currentLevel);
        Assert.Equal(10, Wallet.tokens);

        Tap(bolt); // centres it
        // Half a second lets the centring on Bolt finish before the centred card is checked.
        Host.RunSeconds(0.5f);
        Assert.Same(bolt, SuperWeaponSelectUI.centeredCard);
        Assert.Equal("UNLOCK 10", Cost(bolt));
        Tap(bolt); // buys level 1, does not select it
        Assert.Equal(1, Bolt.currentLevel);
        // Unlocking costs 10, so 10 - 10 leaves 0 tokens.
        Assert.Equal(0, Wallet.tokens);
        Assert.Equal(WeaponID.Hammer, SuperWeaponManager.selectedSuper);
        Assert.Equal("   TAP TO SELECT", Cost(bolt));
        Tap(bolt); // an owned one not selected is selected, for free
        Assert.Equal(WeaponID.Bolt, SuperWeaponManager.selectedSuper);
        Assert.Equal("UPGRADE 20", Cost(bolt));

        // After the Restart the selection, both levels and the empty wallet are read back from the
        // save. Each weapon's duration equals its level, 1 for Bolt and 2 for Hammer.
        Restart();
        Boot();
        Assert.Equal(WeaponID.Bolt, SuperWeaponManager.selectedSuper);
        Assert.Equal(1, Bolt.currentLevel);
        Assert.Equal(2, Hammer.currentLevel);
        Assert.Equal(0, Wallet.tokens);
        Assert.Equal(1, PowerupSuperWeapon.durations[WeaponID.Bolt]); // the active time follows the saved level
        Assert.Equal(2, PowerupSuperWeapon.durations[WeaponID.Hammer]);
    }

    [Fact]
    public void TheLastLevelIsNotSoldAndASavedSelectionNeverBoughtFallsBackToTheHammer()
    {
        Boot();
        // The level is set to Hammer's maximum, which the later assert shows is 3.
        Hammer.currentLevel = Hammer.maxLevel;
        Wallet.tokens = 100;
        OpenShop(ValvorioEvent.SuperWeaponSelect);
        Assert.Equal("   MAXIMUM", Cost(SuperCard(WeaponID.Hammer)));
        // A tap at the maximum level spends nothing, keeps the level and shows no note.
        Tap(SuperCard(WeaponID.Hammer));
        Assert.Equal(3, Hammer.currentLevel);
        Assert.Equal(100, Wallet.tokens);
        Assert.Empty(Notes());

        // Bolt is saved as the selection under the "SlctSpr" key although it was never bought; on
        // the next boot the selection falls back to Hammer.
        var saved = DataContainer.create<SuperWeaponContainer>("SlctSpr");
        saved.weaponID = WeaponID.Bolt;
        saved.save();
        Restart();
        Boot();
        Assert.Equal(WeaponID.Hammer, SuperWeaponManager.selectedSuper);
    }

    [Fact]
    public void InPlayTheButtonChargesFromRoomTwoAndEachLevelLengthensTheSuperWeapon()
    {
        Scene.BootToMenu();
        // At level 3 the super weapon lasts 8 seconds, which the later waits bracket: it has not
        // ended after 7.5 s and has ended by 8.5 s.
        Hammer.currentLevel = 3;
        var root = new GameObject("SuperWeapon");
        // The object stays inactive while its fields are set, so the components' start-up code
        // finds them already wired when it is activated.
        root.SetActive(false);
        var button = root.AddComponent<SuperWeaponButton>();
        var collider = root.AddComponent<BoxCollider>();
        button.buttonRoot = root.transform.Child<Transform>("Button").gameObject;
        button.Set("m_sprite", root.AddComponent<UISprite>()).Set("buttonCollider", collider);
        root.SetActive(true);
        int ended = 0;
        SuperWeaponButton.superWeaponEnded += () => ended++;

        Scene.HeldWeapon(PlayerWeaponSelector.HAMMER);
        EventManager.TriggerEvent(ValvorioEvent.Play);
        Host.frameStep = Time.fixedDeltaTime = 0.3f; // long waits in fewer frames (a frame in play costs some 20 ms here); Host.Reset restores both
        Host.RunSeconds(1f);
        Assert.True(button.buttonRoot.activeSelf);
        Assert.Equal(0f, ((UISprite)button.Get("m_sprite")).fillAmount); // no charging in the first room
        ((System.Action<int>)Combat.Static<Room>("roomEnteredEvent"))(2);
        // Entering room 2 starts the charge, which takes about 30 s: the button is not ready at
        // 29.5 s, and by 30.5 s it is ready with its collider enabled.
        Host.RunSeconds(29.5f);
        Assert.False(button.isready);
        Host.RunSeconds(1f);
        Assert.True(button.isready);
        Assert.True(collider.enabled);

        Input.HostPress(KeyCode.X); // the key starts it when let go
        Host.RunFrames(1);
        Input.HostRelease(KeyCode.X);
        Host.RunFrames(1);
        Assert.True(PowerupSuperWeapon.isEnabled);
        Host.RunSeconds(7.5f); // 5 s and 1 s a level
        Assert.Equal(0, ended);
        Host.RunSeconds(1f);
        Assert.Equal(1, ended);
        // When the super weapon ends, the end event fires once and the collider is disabled again.
        Assert.False(collider.enabled);
    }

    [Fact]
    public void ADestroyedButtonAndFlashNoLongerAnswerTheRoundOrTheButton()
    {
        Scene.BootToMenu();
        var root = new GameObject("SuperWeapon");
        root.SetActive(false);
        var button = root.AddComponent<SuperWeaponButton>();
        button.buttonRoot = root.transform.Child<Transform>("Button").gameObject;
        button.Set("m_sprite", root.AddComponent<UISprite>()).Set("buttonCollider", root.AddComponent<BoxCollider>());
        var flash = root.AddComponent<SuperWeaonButtonFlash>();
        var sprite = new GameObject("Flash").AddComponent<UISprite>();
        flash.Set("m_Sprite", sprite);
        root.SetActive(true);
        int ended = 0;
        SuperWeaponButton.superWeaponEnded += () => ended++;
        // The flash sprite is set white first, so any recolouring by a late event would be seen.
        sprite.color = Color.white;

        Object.Destroy(root); // e.g. the scene is loaded again
        // One frame lets the destroy take effect before the static events are raised.
        Host.RunFrames(1);
        ((System.Action)Combat.Static<GameModule>("gameEnded"))();
        // Raising the game-ended event after the destroy produces no super weapon end.
        Assert.Equal(0, ended);
        ((System.Action)Combat.Static<SuperWeaponButton>("superWeaponEnded"))();
        // Raising superWeaponEnded directly leaves the destroyed flash's sprite white.
        Assert.Equal(Color.white, sprite.color);
    }
}
