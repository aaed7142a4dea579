using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's stand-in of the main scene: the scene's objects and the prefabs the game loads from
/// Resources, made in place of the engine content that the scripts do not hold (only the components and
/// fields the code looks up). The start loads it; the tests compile this same file.
/// </summary>
public static partial class Scene
{
    /// <summary>Sets a field as the scene's serialized value would, whatever its access.</summary>
    public static T Set<T>(this T target, string field, object value)
    {
        Field(target, field).SetValue(target, value);
        return target;
    }

    public static object Get(this object target, string field) { return Field(target, field).GetValue(target); }

    /// <summary>The field of that name on the target's type or the nearest base type declaring it, whatever its access.</summary>
    static FieldInfo Field(object target, string field)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null) return f;
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }

    /// <summary>A made object standing for a prefab under a Resources path.</summary>
    public static T Prefab<T>(string path) where T : Component { return Host.NewPrefab(path).AddComponent<T>(); }

    public static T Child<T>(this Component parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>A made prefab whose first renderer sits on a child, as the pooled pieces have it.</summary>
    public static GameObject Piece(string path, params Type[] components)
    {
        GameObject go = Prefab(path, components);
        var mesh = go.transform.Child<MeshFilter>("Mesh");
        mesh.mesh = new Mesh();
        mesh.gameObject.AddComponent<MeshRenderer>();
        return go;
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
        // The upgrades push their level to their power-up; the super weapons' levels belong to SuperWeaponData.
        foreach (Powerup p in Enum.GetValues(typeof(Powerup)))
        {
            UpgradeClass upgrade = Prefab<CommonPowerupUpgrade>("UpgradeData/" + p);
            upgrade.powerup = p;
            upgrade.displayName = p.ToString();
            upgrade.Set("dataPath", "upgrade" + p).Set("prices", new[] { 100, 200, 300 });
        }
    }

    /// <summary>
    /// A room body 30 units long: its door (which breaks into the next room and is disabled, to be
    /// reused), three extinguishers, a decoration, a floor and its material; a start room, a room and a
    /// special room, with no props.
    /// </summary>
    public static void AddRoomContent()
    {
        var body = Prefab<RoomBody>("NewRoomParts/RoomBody");
        var door = body.Child<PropHealth>("Door");
        door.disableOnDeath = true;
        door.gameObject.AddComponent<PropLayeringObject>();
        door.gameObject.AddComponent<MeshRenderer>();
        var doorMaterial = door.gameObject.AddComponent<DoorMaterialSelector>();
        var doorScript = door.gameObject.AddComponent<NextRoomDoor>();
        doorScript.roomText = door.Child<UILabel>("RoomText");
        doorScript.Set("doorMaterial", doorMaterial).Set("panelObject", new GameObject("Panel"));
        ((GameObject)doorScript.Get("panelObject")).transform.SetParent(door.transform);
        body.door = doorScript;
        door.Set("deathComponents", new AbstractDeath[] { doorScript });
        var extinguishers = body.Child<Extinguishers>("Extinguishers");
        extinguishers.Set("extinguishers", new[] { 0, 1, 2 }.Select(i => extinguishers.Child<PropHealth>("Extinguisher").gameObject).ToArray());
        body.Child<MasterDecorator>("Decorator").Set("decorators", new[] { body.Child<RoomDecorator>("Plants") });
        var floor = body.Child<FloorMaterialReplace>("Floor");
        floor.Set("m_renderer", floor.gameObject.AddComponent<MeshRenderer>());
        Host.AddResource("FloorMaterials/Carpet", new Material(Shader.Find("Carpet")));
        body.Set("endPoint", body.Child<RoomEndPoint>("End"));
        ((Component)body.Get("endPoint")).transform.localPosition = new Vector3(0f, 0f, 30f);
        foreach (string path in new[] { Room.LOADER_PATH_START_ROOM, Room.LOADER_PATH_FOLDER_ROOT + "/Room", "RoomLoaderFolder/-SPECIALS/Special" })
        {
            var room = Prefab<Room>(path);
            room.Set("loader", room.gameObject.AddComponent<MasterLoader>());
        }
    }

    /// <summary>Two characters (Salaryman, free; Ninja, locked) and a baseball bat for them to hold.</summary>
    public static void AddCharacterContent()
    {
        foreach (var character in new[] { ("Salaryman", CharacterID.SalaryMan), ("Ninja", CharacterID.Ninja) })
        {
            var data = Prefab<CharacterDataComponent>("CharacterSelectors/" + character.Item1);
            data.id = character.Item2;
            data.displayName = character.Item1.ToUpperInvariant();
            data.characterGroup = character.Item1 == "Ninja" ? CharacterGroup.BuyOnly : CharacterGroup.Default;

            GameObject body = Prefab("Characters/" + character.Item1, typeof(CharacterController), typeof(PlayerSpeed), typeof(PlayerMovement), typeof(PlayerCharacter));
            body.transform.Child<AnimationTests>("Model").gameObject.AddComponent<Animator>();
            var hand = body.transform.Child<WeaponBone>("Hand");
            var selector = body.transform.Child<PlayerWeaponSelector>("WeaponSelector");
            selector.weaponBone = hand.gameObject;
        }
        Host.AddResource("override", new AnimatorOverrideController());
        Prefab("Effects/SpeedEmiter", typeof(ParticleSystem));
        var joystick = Prefab<SimpleJoystick>("SimpleJoystick");
        var knob = joystick.Child<SpriteRenderer>("Knob");
        knob.sprite = Sprite.Create(new Texture2D(200, 200), new Rect(0f, 0f, 200f, 200f), Vector2.zero);
        joystick.Set("visualTransform", knob.transform).Set("flashColor", knob.gameObject.AddComponent<SpriteColorFlash>()).Set("m_collider", joystick.gameObject.AddComponent<Collider2D>());
        knob.GetComponent<SpriteColorFlash>().srenderer = knob;
        HeldWeapon(PlayerWeaponSelector.BAT_BASEBALL);
    }

    /// <summary>A weapon the player's hand holds, under the path the weapon selector loads: one attack, a frenzy collider.</summary>
    public static Weapon HeldWeapon(string path)
    {
        var held = Prefab<Weapon>(path);
        held.attacks = new[] { new Attack { damage = 10 } };
        held.Child<FrenzyWeaponCollideAttack>("FrenzyCollider").gameObject.AddComponent<BoxCollider>();
        return held;
    }

    /// <summary>A made prefab with the given components on its root.</summary>
    public static GameObject Prefab(string path, params Type[] components)
    {
        GameObject go = Host.NewPrefab(path);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>The effect, pool and helper prefabs the round's setup loads, and the coin a broken prop drops.</summary>
    public static void AddEffectContent()
    {
        Type particles = typeof(ParticleSystem);
        Host.AddResource("menuMaterial", new Material(Shader.Find("Locked")));
        Host.AddResource("silhouetteMaterial", new Material(Shader.Find("Silhouette")));
        Prefab<EnemyTextureAnimation>("EnemyTextureAnimation").Set("starMaterial", new Material(Shader.Find("Star")));
        var curves = Prefab<ValvorioCurves>("ValvorioCurveResources");
        var curveObjects = new List<ValvorioCurveObject>();
        foreach (ValvorioCurves.ValvorioCurve c in Enum.GetValues(typeof(ValvorioCurves.ValvorioCurve)))
            curveObjects.Add(curves.Child<ValvorioCurveObject>(c.ToString()));
        foreach (ValvorioCurveObject c in curveObjects) c.curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        curves.Set("curveData", curveObjects.ToArray());
        var pieceEmitter = Prefab("ParticlePieceEmitter", particles, typeof(ParticleSystemRenderer), typeof(ParticlePieceEmiter));
        Prefab<ParticlePiecePool>("Effects/DeathParticlePieces").emiterPrefab = pieceEmitter;
        foreach (string pooled in new[] { "MiniNuke", "Nuke", "NukeHammerAtomic", "HammerExplosionAtomic" })
            Prefab("Effects/Pooled/" + pooled, particles, typeof(PooledEffectObject));
        foreach (string piece in ((Dictionary<string, int>)new PropBreakPool().Get("itemData")).Keys)
            Piece("Breaks/" + piece, typeof(Rigidbody));
        foreach (string generic in new[] { "breakGeneric", "breakVertexColored" })
            Piece("Breaks/" + generic, typeof(BreakGeneric)).GetComponent<BreakGeneric>().Set("m_mesh", new Mesh());
        Prefab("GridItems", typeof(GridItems));
        foreach (string enemy in new[] { "Enemy/Enemy", "Enemy/Enemy2", "Enemy/ExplosiveEnemy" }) Prefab(enemy);
        Prefab("Effects/ParticleHit/ParticleHit_White", particles);
        Prefab("Effects/DeathParticles/ParticlesSingleColor", particles);
        Prefab("Effects/DeathParticles/Particles", particles, typeof(ParticleSystemRenderer));
        Prefab("EffectsDirectLoad/LightningSystem", particles, typeof(LightningParticles));
        Prefab("EffectsDirectLoad/Smoke2", typeof(ParticleEmitter));
        Prefab("EffectsDirectLoad/ExplosionLarge", typeof(ParticleEmitter));
        Prefab("Effects/PaperEffect", particles, typeof(PaperEffect));
        Prefab("Effects/Leafs", particles, typeof(LeafEffect));
        Prefab("Effects/WheelEmiter", particles, typeof(WheelEffect));
        Prefab("Effects/SparkleEffect", particles, typeof(SparkleEffect));
        Prefab("Effects/ShotgunEffect", particles, typeof(ShotgunEffect));
        Prefab("Breaks/BreakMeshes", typeof(BreakMeshes));
        Prefab("StarRain", particles);
        Prefab("CollectableCoin", typeof(CollectableBouncyCoin));
        Prefab("ObjectCleaner", typeof(ObjectDestroyer));
        var effectText = Prefab<EffectText>("EffectText");
        effectText.m_label = effectText.gameObject.AddComponent<UILabel>();
    }

    /// <summary>Loads the main scene's script objects with their serialized references, as Unity would.</summary>
    public static void Boot()
    {
        AddContent();
        AddRoomContent();
        AddEffectContent();
        AddCharacterContent();
        Host.LoadScene(() =>
        {
            var uiRoot = new GameObject("UI Root").AddComponent<UIRoot>();
            new GameObject("GameInitialization").AddComponent<GameInitialization>().Set("uiRoot", uiRoot);

            Audio();

            var scaffold = new GameObject("CameraScaffold").transform;
            var view = scaffold.Child<Camera>("Main Camera");
            view.tag = "MainCamera";
            view.gameObject.AddComponent<GameCameraMarker>();
            var gameCamera = new GameObject("GameCamera").AddComponent<GameCamera>().Set("cameraScaffold", scaffold);
            gameCamera.cameraPointMenu = gameCamera.Child<Transform>("MenuPoint");
            gameCamera.cameraPointPlayer = gameCamera.Child<Transform>("-CameraPointPlayer");
            new GameObject("-SpawningPoint");
            view.orthographic = true;
            uiRoot.Child<HitCollider>("HitCollider");
            var wipe = uiRoot.Child<FillUnfillSprite>("Transition");
            wipe.Set("sprite", wipe.gameObject.AddComponent<UISprite>());
            var attackButton = uiRoot.Child<DummyHitButtonVisualNgui>("AttackButton");
            attackButton.Child<SpriteRenderer>("Sprite").sprite = Sprite.Create(new Texture2D(200, 200), new Rect(0f, 0f, 200f, 200f), Vector2.zero);
            new GameObject("RoomColoring").AddComponent<RoomColoring>().colors = new[] { Color.red, Color.green, Color.blue };

            foreach (Type t in new[] { typeof(TopGameState), typeof(ValvorioGame), typeof(GameModule), typeof(EventManager), typeof(BackStack), typeof(AppSuspension) })
                new GameObject(t.Name).AddComponent(t);
        });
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
