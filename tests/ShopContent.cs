using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>Test data for the shop screens: the card and visual prefabs their UIs load, and their menu panels.</summary>
public static class ShopContent
{
    /// <summary>The player's tokens, which the shops take.</summary>
    public static TokenWallet Wallet { get { return PlayerGameData.activeInstance.tokenWallet; } }

    /// <summary>A menu panel: a scroll view, a centring grid, a card host if asked; an InitializeTarget runs its initialize.</summary>
    public static T Panel<T>(bool slideCards = false, System.Action<T> setup = null) where T : MonoBehaviour
    {
        var view = new GameObject(typeof(T).Name).AddComponent<UIScrollView>();
        view.gameObject.AddComponent<UIPanel>();
        var grid = view.Child<UIGrid>("Grid");
        var centerer = grid.gameObject.AddComponent<UICenterOnChild>();
        T ui = view.gameObject.AddComponent<T>().Set("grid", grid).Set("scrollView", view).Set("centerer", centerer);
        if (slideCards)
        {
            var host = view.gameObject.AddComponent<SlideCardHost>();
            host.scrollView = view;
            host.centerer = centerer;
            ui.Set("cardHost", host);
        }
        if (setup != null) setup(ui);
        var initializer = new GameObject("Initializer");
        initializer.SetActive(false);
        var target = initializer.AddComponent<InitializeTarget>();
        target.whenToInitialize = InitializeTarget.InitializationTime.AfterGameInitializeCompletes;
        target.targetsToInitialize = new UnityEngine.Events.UnityEvent();
        target.targetsToInitialize.AddListener((UnityEngine.Events.UnityAction)System.Delegate.CreateDelegate(typeof(UnityEngine.Events.UnityAction), ui, "initialize"));
        initializer.SetActive(true);
        return ui;
    }

    /// <summary>A renderer with a shader of its own, set as the cachedRenderer and defaultShader.</summary>
    public static Renderer Look(Component c, bool cache = true)
    {
        var r = c.gameObject.AddComponent<MeshRenderer>();
        r.sharedMaterial = new Material(Shader.Find("Default"));
        if (cache) c.Set("cachedRenderer", r).Set("defaultShader", r.sharedMaterial.shader);
        return r;
    }

    public static string Cost(Component card) { return ((ValvorioLabel)card.Get("costLabel")).label.text; }

    public static void Tap(Component slideCard) { slideCard.GetComponent<SlideCard>().UI_onFullClick(); }

    public static Shader ShaderOf(Component c) { return c.GetComponent<Renderer>().material.shader; }

    static SlideCard Slide(Component card)
    {
        var slide = card.gameObject.AddComponent<SlideCard>();
        slide.cachedTransform = card.transform;
        slide.Set("scrollViewDragger", card.gameObject.AddComponent<UIDragScrollView>());
        card.Set("backgroundPanel", card.gameObject.AddComponent<UISprite>()).Set("slideCard", slide);
        return slide;
    }

    /// <summary>A card with a level bar (super weapons, upgrades).</summary>
    static void LevelCard(Component card, string costIcon)
    {
        Slide(card);
        var bar = card.Child<ValvorioProgressBar>("Level");
        bar.Set("bar", bar.gameObject.AddComponent<UIProgressBar>()).Set("definedSteps", new[] { 0f, 0.3f, 0.6f, 1f });
        card.Set("myTransform", card.transform).Set("visualParent", card.Child<Transform>("Visual")).Set("titleLabel", Scene.Label(card, "Title"))
            .Set("levelBar", bar).Set("costLabel", Scene.Label(card, "Cost")).Set(costIcon, card.Child<MeshRenderer>("Icon"));
    }

    /// <summary>Katana (a normal weapon, not owned at first): data and held weapon; visuals for it and the bat; the card.</summary>
    public static void Weapons()
    {
        var katana = Scene.Prefab<WeaponData>("WeaponData/Katana");
        katana.weaponID = WeaponID.Katana;
        katana.displayName = "Katana";
        Scene.HeldWeapon(PlayerWeaponSelector.KATANA);
        foreach (WeaponID id in new[] { WeaponID.BatBaseball, WeaponID.Katana })
            Look(Scene.Prefab<WeaponVisual>("WeaponVisuals/" + id)).GetComponent<WeaponVisual>().weaponID = id;
        var card = Scene.Prefab<WeaponCard>("WeaponCard");
        card.myTransform = card.transform;
        card.Set("backgroundPanel", card.gameObject.AddComponent<UISprite>()).Set("visualParent", card.Child<Transform>("Visual"))
            .Set("titleLabel", Scene.Label(card, "Title")).Set("costLabel", Scene.Label(card, "Cost")).Set("dragScrollView", card.gameObject.AddComponent<UIDragScrollView>());
    }

    public static WeaponCard WeaponCard(WeaponID id) { return Object.FindObjectsOfType<WeaponCard>().Single(c => c.weaponID == id); }

    /// <summary>Pose models (a lock look, a held weapon) on the booted characters' selector prefabs; the card.</summary>
    public static void Characters()
    {
        foreach (GameObject selector in Resources.LoadAll<GameObject>("CharacterSelectors"))
        {
            var materialLock = selector.AddComponent<MaterialSetLocked>();
            materialLock.Set("cachedRenderers", new[] { Look(materialLock, false) }).Set("originalShader", materialLock.GetComponent<Renderer>().sharedMaterial.shader);
            selector.AddComponent<CharacterSelectorModel>().materialLock = materialLock;
            Look(selector.transform.Child<WeaponVisual>("Weapon"));
        }
        var card = Scene.Prefab<CharacterSelectorCard>("CharacterCard");
        card.Set("myTransform", card.transform).Set("backgroundPanel", card.gameObject.AddComponent<UISprite>());
        card.dragScrollView = card.gameObject.AddComponent<UIDragScrollView>();
        card.modelParent = card.Child<Transform>("Model");
        card.topLabel = Scene.Label(card, "Top");
        card.bottomLabel = Scene.Label(card, "Bottom");
    }

    /// <summary>The character panel; its centre tracking starts after the cards are built.</summary>
    public static void CharacterPanel()
    {
        var focus = new GameObject("Focus");
        focus.SetActive(false);
        focus.AddComponent<FocusedCharacter>();
        Panel<CharacterSelectUI>(false, ui => ui.Set("focusedCharacter", focus.GetComponent<FocusedCharacter>()));
        focus.SetActive(true);
    }

    public static CharacterSelectorCard CharacterCard(string name) { return Object.FindObjectsOfType<CharacterSelectorCard>().Single(c => c.poseModel.name == name); }

    /// <summary>Visuals for Hammer (the default) and Bolt, and the super weapon card.</summary>
    public static void SuperWeapons()
    {
        foreach (var (id, score) in new[] { (WeaponID.Hammer, 1), (WeaponID.Bolt, 0) })
        {
            var visual = Scene.Prefab<SuperWeaponVisual>("SuperWeaponVisuals/" + id);
            visual.weaponId = id;
            visual.sortingScore = score;
            Look(visual);
        }
        LevelCard(Scene.Prefab<SuperWeaponCard>("SuperWeaponCard"), "costVisualRenderer");
    }

    public static SuperWeaponCard SuperCard(WeaponID id) { return Object.FindObjectsOfType<SuperWeaponCard>().Single(c => c.data.weaponID == id); }

    /// <summary>Visuals for the Freeze and Speed upgrades, the upgrade card and the coin doubler card.</summary>
    public static void Upgrades()
    {
        foreach (var (p, score) in new[] { (Powerup.Freeze, 0), (Powerup.Speed, 1) })
        {
            var visual = Scene.Prefab<UpgradeVisual>("UpgradeVisuals/" + p);
            visual.powerup = p;
            visual.sortingScore = score;
        }
        LevelCard(Scene.Prefab<UpgradeCard>("UpgradeCard"), "costCoinRenderer");
        var doubler = Scene.Prefab<CoinDoublerCard>("CoinDoublerCard");
        Slide(doubler);
        doubler.Set("costLabel", Scene.Label(doubler, "Cost"));
    }

    public static UpgradeCard UpgradeCard(Powerup p) { return Object.FindObjectsOfType<UpgradeCard>().Single(c => c.data.powerup == p); }

    /// <summary>The titles of the notes shown so far, oldest first.</summary>
    public static List<string> Notes()
    {
        return Object.FindObjectsOfType<ValvorioOneButtonDialogUI>().Select(d => ((UILabel)d.Get("titleLabel")).text).ToList();
    }

    /// <summary>From the menu to character select, then to the given tab.</summary>
    public static void OpenShop(ValvorioEvent tab)
    {
        EventManager.TriggerEvent(ValvorioEvent.CharacterSelect);
        Host.RunSeconds(1f);
        if (tab != ValvorioEvent.CharacterSelect) EventManager.TriggerEvent(tab);
        Host.RunSeconds(0.5f);
    }
}
