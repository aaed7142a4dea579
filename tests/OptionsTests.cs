/*
 * Tests the options screen by building option buttons in code and clicking them. Toggle assembles
 * an OptionToggle whose state children write their own type name onto the label when shown, so
 * Click can tell which state became active by reading that text. Tests check the mute flags,
 * quality, auto attack, UI hiding, language, character unlocks and save wiping. They call Restart
 * to see what persists in the test's data folder. Apply runs a ToggleState's private applyLogic
 * through reflection, setting a state without any button.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class OptionsTests : GameTest
{
    /// <summary>Test data: an options button: OptionToggle, its label, a UIButton, and state children that name themselves on the label.</summary>
    static OptionToggle Toggle(params Type[] states)
    {
        // The root stays inactive while its children and fields are set and is activated last, so
        // the toggle's enable-time code sees a complete button.
        var root = new GameObject("Toggle");
        root.SetActive(false);
        var toggle = root.AddComponent<OptionToggle>();
        toggle.label = Scene.Label(toggle, "Label");
        var holder = toggle.Child<ToggleStateHolder>("States");
        holder.states = states.Select(t =>
        {
            // Each state type becomes a child named after the type. That child's
            // ToggleStateSetTextOnEnable writes the name into the label, and the states array
            // keeps the order given.
            var state = (ToggleState)holder.Child<Transform>(t.Name).gameObject.AddComponent(t);
            state.visual = state.gameObject.AddComponent<ToggleStateSetTextOnEnable>().Set("toggle", toggle).Set("labelText", t.Name);
            return state;
        }).ToArray();
        toggle.Set("states", holder);
        // Clicks reach UI_toggle only through the UIButton's onClick list.
        root.AddComponent<UIButton>().onClick.Add(new EventDelegate(toggle.UI_toggle));
        root.SetActive(true);
        return toggle;
    }

    static string Click(OptionToggle toggle)
    {
        // SendMessage calls OnClick on the root's components, which the UIButton handles. The
        // returned text is the name of the state now shown.
        toggle.SendMessage("OnClick");
        return toggle.label.label.text;
    }

    /// <summary>
    /// UIDispatcherResetSaves sets this PlayerPrefs key to 1 when a wipe is confirmed. The next
    /// boot, running DebugDeleteSaveData, sets it back to 0.
    /// </summary>
    const string WipeKey = UIDispatcherResetSaves.PREF_KEY_DEBUG_DELETE_SAVE;

    static AudioManager Audio => AudioManager.instance;

    /// <summary>(sound muted, music muted)</summary>
    static (bool, bool) Muted => (Audio.isSoundMuted, Audio.isMusicMuted);

    [Fact]
    public void SoundToggleMutesOnTapAndShowsTheSavedStateAfterARestart()
    {
        Scene.BootToMenu();
        var sound = Toggle(typeof(ToggleSFXOn), typeof(ToggleSFXOff));
        Assert.Equal("ToggleSFXOn", sound.label.label.text);

        // After one tap on the SFX toggle, both flags read muted as (true, true). After a restart
        // the label starts on the saved off state, and a tap unmutes both.
        Assert.Equal("ToggleSFXOff", Click(sound));
        Assert.Equal((true, true), Muted);
        // The On state's child is inactive after the tap, so only the chosen state's object stays
        // active.
        Assert.False(sound.GetComponentInChildren<ToggleSFXOn>(true).gameObject.activeSelf);

        Restart();
        Scene.BootToMenu();
        sound = Toggle(typeof(ToggleSFXOn), typeof(ToggleSFXOff));
        Assert.Equal("ToggleSFXOff", sound.label.label.text);
        Assert.Equal("ToggleSFXOn", Click(sound));
        Assert.Equal((false, false), Muted);
    }

    [Fact]
    public void AudioTogglesSetTheirMuteFlags()
    {
        Scene.BootToMenu();
        var all = Toggle(typeof(ToggleAudioOn), typeof(ToggleAudioOff));
        Click(all);
        Assert.Equal((true, true), Muted);
        Click(all);
        Assert.Equal((false, false), Muted);
        var music = Toggle(typeof(ToggleMusicOn), typeof(ToggleMusicOff));
        Click(music);
        Assert.Equal((false, true), Muted);
        Click(music);
        Assert.Equal((false, false), Muted);

        // Neither state matches (both unmuted): the first is shown, and a tap selects the second.
        var mix = Toggle(typeof(ToggleMusicOnSoundOff), typeof(ToggleMusicOffSoundOn));
        Assert.Equal("ToggleMusicOffSoundOn", Click(mix));
        Assert.Equal((false, true), Muted);
        Assert.Equal("ToggleMusicOnSoundOff", Click(mix));
        Assert.Equal((true, false), Muted);
    }

    [Fact]
    public void QualityAutoAttackUIHideAndRemindersTogglesAreSavedAndShownAfterARestart()
    {
        // The first type in each pair is the state shown by default. One click on each toggle must
        // pick the second type, which turns on low quality, auto attack and UI hiding.
        Type[][] pairs = { new[] { typeof(ToggleQualityHi), typeof(ToggleQualityLo) }, new[] { typeof(ToggleAutoAttackOff), typeof(ToggleAutoAttackOn) }, new[] { typeof(ToggleUIShow), typeof(ToggleUIHide) },
            new[] { typeof(ToggleRemindersOn), typeof(ToggleRemindersOff) } };
        Scene.BootToMenu();
        foreach (Type[] pair in pairs) Assert.Equal(pair[1].Name, Click(Toggle(pair)));
        Assert.True(GameQuality.isUsingLowQuality && PlayerCharacter.isAutoAttackEnabled && UIDevOptions.isUIHidden);
        // Low quality is quality level 1. The level survives Restart, and switching back gives
        // level 2.
        Assert.Equal(1, QualitySettings.GetQualityLevel());

        Restart();
        Scene.BootToMenu();
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        foreach (Type[] pair in pairs)
        {
            var toggle = Toggle(pair);
            // After the restart each toggle starts on its saved second state, and a click returns
            // it to the first, turning every flag off again.
            Assert.Equal(pair[1].Name, toggle.label.label.text);
            Assert.Equal(pair[0].Name, Click(toggle));
        }
        Assert.False(GameQuality.isUsingLowQuality || PlayerCharacter.isAutoAttackEnabled || UIDevOptions.isUIHidden);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void LanguageListOffersTheKnownLanguagesAndKeepsThePick()
    {
        // Each call builds a fresh list after setting the known languages. It runs one frame
        // before returning, after which the items have been filled in.
        static UIPopupList LanguageList()
        {
            Localization.knownLanguages = new[] { "English", "Deutsch" };
            var go = new GameObject("Language");
            go.SetActive(false);
            var list = go.AddComponent<UIPopupList>();
            go.AddComponent<LanguageSelection>();
            go.SetActive(true);
            Host.RunFrames(1);
            return list;
        }
        UIPopupList list = LanguageList();
        Assert.Equal(new[] { "English", "Deutsch" }, list.items);
        Assert.Equal("English", list.value);
        list.value = "Deutsch";
        Assert.Equal("Deutsch", Localization.language);
        // The next start's list shows the pick.
        Restart();
        Assert.Equal("Deutsch", LanguageList().value);
    }

    [Fact]
    public void TapPatternOpensDevOptionsWhoseButtonsGiveCoinsUnlockCharactersAndResetTheGiftTimer()
    {
        Scene.BootToMenu();
        ValvorioGame.goToState(GameState.optionsState, false, true);
        var title = new GameObject("Title").AddComponent<TapPatternTracker>();
        // These eight taps come before tracking is enabled, and they must leave the game in
        // optionsState.
        for (int i = 0; i < 8; i++) title.tap();
        Host.RunSeconds(1f);
        Assert.Same(GameState.optionsState, ValvorioGame.Instance.currentState);
        // Nothing in the scripts enables tracking (a development build would); the test does.
        TapPatternTracker.enableTracking();
        // With tracking enabled, eight taps with five frames between each reach devOptionsState.
        for (int i = 0; i < 8; i++) { title.tap(); Host.RunFrames(5); }
        Host.RunSeconds(1f);
        Assert.Same(GameState.devOptionsState, ValvorioGame.Instance.currentState);

        int coins = PlayerGameData.activeInstance.coinWallet.coins;
        var buttons = new GameObject("DevButtons");
        // UI_input on the give-coins dispatcher adds exactly 100 coins to the wallet.
        buttons.AddComponent<UIDispatcherGiveCoins>().UI_input();
        Assert.Equal(coins + 100, PlayerGameData.activeInstance.coinWallet.coins);

        PlayerGameData.activeInstance.freeGiftTimer.setTimer(TimeSpan.FromHours(1));
        Assert.False(FreeGiftState.isFreeGiftAvailable);
        // After an hour-long wait has been set, resetting the gift timer makes the gift available
        // at once.
        buttons.AddComponent<DebugResetFreeGiftTimer>().UI_input();
        Assert.True(FreeGiftState.isFreeGiftAvailable);

        buttons.AddComponent<UIDispatcherUnlockCharacters>().UI_input();
        Assert.True(CharacterSelector.characters.All(c => c.isUnlocked));
        var unlocks = Toggle(typeof(ToggleAllCharactersUnlock), typeof(ToggleAllCharactersReset));
        // Applying the reset state locks Ninja but leaves Salaryman unlocked. Unlocking again
        // before Back leaves every character unlocked after the restart, which shows the unlock
        // was saved.
        unlocks.GetComponentInChildren<ToggleAllCharactersReset>(true).toggleState(true);
        bool Unlocked(string name) => CharacterSelector.characters.Find(c => c.name == name).isUnlocked;
        Assert.False(Unlocked("Ninja"));
        Assert.True(Unlocked("Salaryman"));
        unlocks.GetComponentInChildren<ToggleAllCharactersUnlock>(true).toggleState(true);

        EventManager.TriggerEvent(ValvorioEvent.Back);
        Host.RunSeconds(1f);
        Assert.Same(GameState.optionsState, ValvorioGame.Instance.currentState);
        Restart();
        Scene.BootToMenu();
        Assert.True(CharacterSelector.characters.All(c => c.isUnlocked));
    }

    [Fact]
    public void ResetSavesAsksFirstThenTheNextBootWipesTheSave()
    {
        Scene.BootToMenu();
        DialogContent.Add();
        CoinWallet.giveCoinsGeneric(100);
        CoinWallet.save();
        var reset = new GameObject("Reset").AddComponent<UIDispatcherResetSaves>();
        reset.UI_input();
        // Answering no neither quits nor sets the wipe key. Answering yes sets the key to 1 and
        // asks the application to quit.
        DialogContent.Open<ValvorioDialogUI>().UI_onNegativePress();
        Host.RunSeconds(0.5f);
        Assert.False(Application.quitRequested);
        Assert.Equal(0, PlayerPrefs.GetInt(WipeKey));
        reset.UI_input();
        DialogContent.Open<ValvorioDialogUI>().UI_onPositivePress();
        Assert.Equal(1, PlayerPrefs.GetInt(WipeKey));
        Assert.True(Application.quitRequested);

        Restart();
        // The next boot loads a scene containing DebugDeleteSaveData. Within five frames the 100
        // saved coins are gone, the key is back at 0 and the game is in playGameState.
        Host.LoadScene(() => new GameObject("Wipe").AddComponent<DebugDeleteSaveData>());
        Scene.Boot();
        Host.RunFrames(5);
        Assert.Equal(0, PlayerGameData.activeInstance.coinWallet.coins);
        Assert.Same(GameState.playGameState, ValvorioGame.Instance.currentState);
        Assert.Equal(0, PlayerPrefs.GetInt(WipeKey));
    }

    static void Apply(ToggleState state)
    {
        // applyLogic is a non-public instance method, so it is reached through reflection. Invoke
        // with null passes it no arguments.
        typeof(ToggleState).GetMethod("applyLogic", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(state, null);
    }

    [Fact]
    public void CharacterUnlockTogglesReportTheStateTheyMake()
    {
        // The default character and two others are loaded as prefabs before
        // CharacterSelector.load, giving the toggles three characters to act on.
        foreach (string name in new[] { CharacterSelector.DEFAULT_CHARACTER, "Ninja", "Robot" })
            Scene.Prefab<CharacterDataComponent>("CharacterSelectors/" + name);
        CharacterSelector.load();
        var unlock = new GameObject("UnlockAll").AddComponent<ToggleAllCharactersUnlock>();
        var reset = new GameObject("ResetAll").AddComponent<ToggleAllCharactersReset>();

        Apply(unlock);
        // Each toggle reports itself as current only after its own apply and not after the other
        // one's.
        Assert.True(unlock.isCurrentState());
        Assert.False(reset.isCurrentState());

        Apply(reset);
        Assert.True(reset.isCurrentState());
        Assert.False(unlock.isCurrentState());

        // The first character loaded (Ninja) alone away from the state is seen too.
        CharacterSelector.characters[0].isUnlocked = true;
        Assert.False(reset.isCurrentState());
        Apply(unlock);
        CharacterSelector.characters[0].isUnlocked = false;
        Assert.False(unlock.isCurrentState());
    }
}
