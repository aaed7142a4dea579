using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Test data: the main scene's objects and the prefabs the game loads from Resources, made in place of
/// the engine content that the scripts do not hold (only the components and fields the code looks up).
/// </summary>
public static class Scene
{
    /// <summary>Sets a field as the scene's serialized value would, whatever its access.</summary>
    public static T Set<T>(this T target, string field, object value)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null) { f.SetValue(target, value); return target; }
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }

    public static object Get(this object target, string field)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null) return f.GetValue(target);
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }

    /// <summary>A made object standing for a prefab under a Resources path.</summary>
    public static T Prefab<T>(string path) where T : Component { return Host.NewPrefab(path).AddComponent<T>(); }

    public static T Child<T>(this Component parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go.AddComponent<T>();
    }

    /// <summary>The prefabs the boot loads: colour palettes, weapons, super weapons, upgrades.</summary>
    public static void AddContent()
    {
        ColorPalette red = ColorPalette.GetDefault();
        red.id = PaletteID.SmashyRed;
        Prefab<ColorLibrary>("ColorLibrary").palettes = new List<ColorPalette> { red };

        foreach (WeaponID id in new[] { WeaponID.BatBaseball, WeaponID.MorningStar, WeaponID.Hammer, WeaponID.Bolt, WeaponID.HammerNuke, WeaponID.Shotgun })
        {
            var weapon = Prefab<WeaponData>("WeaponData/" + id);
            weapon.weaponID = id;
            weapon.displayName = id.ToString();
        }
        foreach (WeaponID id in new[] { WeaponID.MorningStar, WeaponID.Hammer, WeaponID.Bolt, WeaponID.HammerNuke, WeaponID.Shotgun })
        {
            var super = Prefab<SuperWeaponData>("SuperWeaponData/" + id);
            super.weaponID = id;
            super.Set("dataPath", "super" + id).Set("prices", new[] { 10, 20, 30 });
        }
        foreach (Powerup p in Enum.GetValues(typeof(Powerup)))
        {
            var upgrade = Prefab<UpgradeClass>("UpgradeData/" + p);
            upgrade.powerup = p;
            upgrade.displayName = p.ToString();
            upgrade.Set("dataPath", "upgrade" + p).Set("prices", new[] { 100, 200, 300 });
        }
    }

    /// <summary>Loads the main scene's script objects with their serialized references, as Unity would.</summary>
    public static void Boot()
    {
        AddContent();
        Host.LoadScene(() =>
        {
            var uiRoot = new GameObject("UI Root").AddComponent<UIRoot>();
            new GameObject("GameInitialization").AddComponent<GameInitialization>().Set("uiRoot", uiRoot);

            Audio();

            var camera = new GameObject("GameCamera");
            camera.AddComponent<Camera>();
            camera.AddComponent<GameCamera>();

            foreach (Type t in new[] { typeof(TopGameState), typeof(ValvorioGame), typeof(GameModule), typeof(EventManager), typeof(BackStack), typeof(AppSuspension) })
                new GameObject(t.Name).AddComponent(t);
        });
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

    /// <summary>The scene's AudioManager with its effect, loop and music groups (no clips).</summary>
    static void Audio()
    {
        var audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        var effects = audio.Child<EffectAudioGroup>("Effect");
        effects.items = new GameAudioItem[0];
        var loops = audio.Child<AudioLoopGroup>("Loops");
        loops.items = new GameAudioItem[0];
        var music = audio.Child<MusicGroup>("Music").Set("musicFiles", new AudioClip[Enum.GetValues(typeof(MusicId)).Length]);
        audio.Set("audioEffects", effects).Set("loopEffects", loops).Set("music", music);
    }
}
