/*
 * Exercises character selection in the shop. A locked card is refused and an unlocked one is
 * selected and saved. Unknown saved names fall back to the default. The trial returns to post-game
 * or moves on to the menu. Shop tabs switch directly and Back leaves for the menu. Two tests build
 * cards and previews by hand rather than booting. Boot adds the character, dialog and panel
 * content from ShopContent.
 */
using UnityEngine;
using static ShopContent;
using Xunit;

public class CharacterTests : GameTest
{
    /// <summary>
    /// Read afresh on every access, so the same character record is seen after a restart.
    /// </summary>
    static CharacterData Ninja { get { return CharacterSelector.getCharacterData("Ninja"); } }

    static void Boot()
    {
        Scene.BootToMenu();
        Characters();
        DialogContent.Add();
        CharacterPanel();
    }

    [Fact]
    public void ALockedCharacterIsRefusedAndAnUnlockedOneIsSelectedAndSaved()
    {
        Boot();
        OpenShop(ValvorioEvent.CharacterSelect);
        Assert.Same(GameState.characterSelectState, ValvorioGame.Instance.currentState);
        CharacterSelectorCard salaryman = CharacterCard("Salaryman"), ninja = CharacterCard("Ninja");
        // At the start Salaryman is centred and marked selected, while the locked Ninja shows the
        // locked shader.
        Assert.Same(salaryman, FocusedCharacter.centermostCard);
        Assert.Equal("SELECTED", salaryman.bottomLabel.label.text);
        Assert.Same(MaterialSetLocked.lockedShader, ShaderOf(ninja.poseModel));

        ninja.UI_onFullClick(); // a tap on another card centres it
        Host.RunSeconds(0.5f);
        Assert.Same(ninja, FocusedCharacter.centermostCard);
        ninja.UI_onFullClick(); // a tap on the centred card plays it: locked, so the store is asked, and it answers unpaid
        Assert.Empty(Notes());
        Assert.False(Ninja.isUnlocked);
        Assert.Equal("Salaryman", CharacterSelector.selectedCharacter);

        Ninja.isUnlocked = true; // as the prize machine unlocks it
        // Saving here is what lets the unlock survive the restart below.
        CharacterSelector.save();
        int changes = 0;
        CharacterSelector.characterChangedEvent += () => changes++;
        ninja.UI_onFullClick();
        ninja.UI_onFullClick(); // the selected one again: no change
        // The event fires once: the second tap on the already selected card changes nothing.
        Assert.Equal(1, changes);
        Assert.Equal("Ninja", CharacterSelector.selectedCharacter);
        Assert.Equal("SELECTED", ninja.bottomLabel.label.text);
        Assert.NotSame(MaterialSetLocked.lockedShader, ShaderOf(ninja.poseModel));

        Restart();
        Boot();
        Assert.True(Ninja.isUnlocked);
        Assert.Equal("Ninja", CharacterSelector.selectedCharacter);
    }

    [Fact]
    public void SavedNamesWithoutACharacterFallBackToTheDefault()
    {
        // A saved container names a character that does not exist, as both the selection and the
        // only unlocked entry.
        var saved = DataContainer.create<CharacterSelectionContainer>("sc");
        saved.data = "Ghost";
        saved.unlockedCharacters = new[] { "Ghost" };
        saved.save();

        Scene.BootToMenu();

        Assert.Equal(CharacterSelector.DEFAULT_CHARACTER, CharacterSelector.selectedCharacter);
        Assert.False(Ninja.isUnlocked);
        Assert.True(CharacterSelector.getCharacterData("Salaryman").isUnlocked);
        // Ghost is dropped everywhere, and Salaryman remains the only free unlockable.
        Assert.Equal(new[] { "Salaryman" }, CharacterSelector.freeUnlockableCharacters.ConvertAll(c => c.name));
    }

    [Fact]
    public void TheTrialGoesBackToPostGameOrOnToTheMenu()
    {
        Scene.BootToMenu();
        ValvorioGame.goToState(GameState.postGameState, false, true);

        EventManager.TriggerEvent(ValvorioEvent.CharacterTrial);
        Host.RunSeconds(1f);
        Assert.Same(GameState.characterTrialState, ValvorioGame.Instance.currentState);
        // Back from a trial started in post-game returns there.
        EventManager.TriggerEvent(ValvorioEvent.Back);
        Host.RunSeconds(1f);
        Assert.Same(GameState.postGameState, ValvorioGame.Instance.currentState);

        EventManager.TriggerEvent(ValvorioEvent.CharacterTrial);
        Host.RunSeconds(1f);
        // Forward ends the trial and goes on to pre-game.
        EventManager.TriggerEvent(ValvorioEvent.Forward);
        Host.RunSeconds(1f);
        Assert.Same(GameState.preGameState, ValvorioGame.Instance.currentState);
    }

    [Fact]
    public void ShopTabsSwitchAtOnceAndBackLeavesForTheMenu()
    {
        Scene.BootToMenu();
        OpenShop(ValvorioEvent.CharacterSelect);
        var W = ValvorioEvent.WeaponSelect; var S = ValvorioEvent.SuperWeaponSelect; var U = ValvorioEvent.UpgradeShop; var C = ValvorioEvent.CharacterSelect;
        // Starting from CharacterSelect, this order makes all twelve ordered pairs of the four
        // tabs: C to W, W to S, S to U, U to C, C to S, S to W, W to U, U to S, S to C, C to U, U
        // to W and W to C.
        foreach (ValvorioEvent tab in new[] { W, S, U, C, S, W, U, S, C, U, W, C }) // every tab from every other
        {
            EventManager.TriggerEvent(tab);
            // The event name and the state id are compared as strings, so each tab event must
            // share its name with its state.
            Assert.Equal(tab.ToString(), ValvorioGame.Instance.currentState.id.ToString()); // at once, no transition
        }
        EventManager.TriggerEvent(ValvorioEvent.Back);
        Host.RunSeconds(1f);
        Assert.Same(GameState.preGameState, ValvorioGame.Instance.currentState);
    }

    /// <summary>
    /// Builds a card at x with its own CharacterData, written straight into the characterData
    /// property's backing field.
    /// </summary>
    static CharacterSelectorCard Card(CharacterGroup group, bool unlocked, float x)
    {
        var card = new GameObject(group.ToString()).AddComponent<CharacterSelectorCard>();
        card.transform.position = new Vector3(x, 0f, 0f);
        var data = new CharacterData(card.gameObject.AddComponent<CharacterDataComponent>()) { characterGroup = group, isUnlocked = unlocked, displayName = "Name" };
        return card.Set("<characterData>k__BackingField", data);
    }

    [Fact]
    public void InfoHidesWhenScrolledFromLockedToUnlockedCard()
    {
        CharacterSelectorCard locked = Card(CharacterGroup.BuyOnly, false, 0f), open = Card(CharacterGroup.Default, true, 5f);
        var roster = new GameObject("Roster");
        // The roster stays inactive while its fields are filled, so its components' Awake and
        // OnEnable see them when it is switched on.
        roster.SetActive(false);
        var focus = roster.AddComponent<FocusedCharacter>();
        focus.cards = new[] { locked, open };
        focus.cardTransforms = new[] { locked.transform, open.transform };
        focus.maxIndex = 1;
        var name = roster.AddComponent<CharacterNameLabel>();
        UILabel info = focus.Child<UILabel>("Info");
        name.Set("label", roster.AddComponent<UILabel>()).Set("infoLabel", info);
        roster.SetActive(true);

        // The two cards swap places, so the unlocked card becomes the centred one; half a second
        // lets focus follow it.
        locked.transform.position = new Vector3(-5f, 0f, 0f);
        open.transform.position = Vector3.zero;
        Host.RunSeconds(0.5f);

        Assert.False(info.enabled);
    }

    [Fact]
    public void AMenuPreviewPlaysTheIdleSetForIt()
    {
        var preview = new GameObject("Preview");
        // Like the roster above, the preview is kept inactive until idle is set.
        preview.SetActive(false);
        var animator = preview.AddComponent<Animator>();
        animator.runtimeAnimatorController = new AnimatorOverrideController();
        preview.AddComponent<MenuAnimationOffset>().idle = 2;
        preview.SetActive(true);
        Assert.Equal(2, animator.GetInteger("idle"));
    }
}
