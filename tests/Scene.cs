using System.Reflection;
using UnityEngine;

/// <summary>Test data: the later launch and the menus' scene, beside the start's scene stand-in (example/Scene.cs).</summary>
public static partial class Scene
{
    /// <summary>Boots as a later launch does: the game has been started once before.</summary>
    public static void BootToMenu()
    {
        var starts = DataContainer.create<IntContainer>("StartCount");
        starts.data = 1;
        starts.save();
        Boot();
        Host.RunFrames(3);
    }

    /// <summary>
    /// The menus' scene objects: events, audio, the state machine standing in the given state, and its
    /// fill transition (which commits each state change, as in the scene).
    /// </summary>
    public static ValvorioGame Menu(GameState state)
    {
        ValvorioGame game = null;
        Host.LoadScene(() =>
        {
            new GameObject("EventManager").AddComponent<EventManager>();
            Audio();
            game = new GameObject("ValvorioGame").AddComponent<ValvorioGame>();
            var fill = new GameObject("Transition").AddComponent<FillUnfillSprite>();
            fill.Set("sprite", fill.Child<UISprite>("Wipe"));
        });
        AudioManager.init();
        GameState.initializeOutsideFieldInitializers();
        ValvorioGame.Instance = game;
        game.currentState = state;
        return game;
    }

    /// <summary>A child of that name with a ValvorioLabel and its UILabel, as the menus' labels are.</summary>
    public static ValvorioLabel Label(Component parent, string name)
    {
        var label = parent.Child<ValvorioLabel>(name);
        label.label = label.gameObject.AddComponent<UILabel>();
        return label;
    }
}

/// <summary>Test data: the scene's dialog root and the five dialog prefabs, each with a child for every widget its script holds.</summary>
public static class DialogContent
{
    public static void Add()
    {
        new GameObject("Dialogs").AddComponent<ValvorioDialogUIRoot>();
        var atlas = new GameObject("Atlas").AddComponent<UIAtlas>();
        atlas.spriteList.Add(new UISpriteData { name = "UI-Icon-Check" });
        Make<ValvorioDialogUI>("ValvorioTwoButtonDialogUI", atlas);
        Make<ValvorioOneButtonDialogUI>("ValvorioOneButtonDialogUI", atlas);
        Make<ValvorioThreeButtonDialogUI>("ValvorioThreeButtonDialogUI", atlas);
        Make<ValvorioWaitDialogUI>("ValvorioWaitDialogUI", atlas);
        Make<ValvorioInputDialogUI>("ValvorioInputDialogUI", atlas);
    }

    static void Make<T>(string name, UIAtlas atlas) where T : Component
    {
        T ui = Scene.Prefab<T>(ValvorioDialogPrefabs.COMMON_PATH + name);
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
        {
            if (f.FieldType == typeof(UILabel)) f.SetValue(ui, ui.Child<UILabel>(f.Name));
            else if (f.FieldType == typeof(UISprite)) f.SetValue(ui, ui.Child<UISprite>(f.Name));
            else if (f.FieldType == typeof(GameObject)) f.SetValue(ui, ui.Child<Transform>(f.Name).gameObject);
            else if (f.FieldType == typeof(UIAtlas)) f.SetValue(ui, atlas);
            else if (f.FieldType == typeof(UIInput)) f.SetValue(ui, ui.Child<UIInput>(f.Name).Set("label", ui.Child<UILabel>("Typed")));
        }
    }

    /// <summary>The open dialog of that kind (its buttons call its UI_on...Press methods).</summary>
    public static T Open<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
}
