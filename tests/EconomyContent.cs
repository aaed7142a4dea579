using UnityEngine;
using Xunit;

/// <summary>
/// Test data for the economy's menu views (gift box, prize machine) and counters, made in place of their
/// prefabs with just the parts their scripts look up. Each is built inactive and then woken, as a
/// loaded prefab wakes with its serialized fields already set.
/// </summary>
public static class EconomyContent
{
    static readonly AnimationCurve line = AnimationCurve.Linear(0f, 0f, 1f, 1f);

    public static T Wake<T>(T component) where T : Component { component.gameObject.SetActive(true); return component; }

    public static T Inactive<T>(string name) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    /// <summary>A CoinDisplayLabel, TokenDisplayLabel or FreeGiftTimerWaitLabel with its ValvorioLabel.</summary>
    public static UILabel Counter<T>() where T : Component
    {
        var counter = Inactive<T>(typeof(T).Name);
        var label = Scene.Label(counter, "Label");
        Wake(counter.Set("label", label));
        return label.label;
    }

    /// <summary>The gift box of the free gift or earn coins view.</summary>
    public static GiftButton GiftBox(CoinViewType type)
    {
        var box = Inactive<GiftButton>("Gift" + type);
        box.Set("viewType", type).Set("giftSprite", box.gameObject.AddComponent<UISprite>()).Set("myTransform", box.transform)
            .Set("shakeCurve", line).Set("explosionCurve", line).Set("labelScaleInCurve", line)
            .Set("explosionParticleSystem", box.gameObject.AddComponent<ParticleSystem>())
            .Set("coinAmountLabel", Scene.Label(box, "Amount")).Set("nextGiftTimeLabel", Scene.Label(box, "NextGift")).Set("tapToOpenLabel", Scene.Label(box, "TapToOpen"))
            .Set("coinAmountContainer", box.Child<Transform>("AmountBox").gameObject).Set("playButtonObject", box.Child<Transform>("Play").gameObject);
        return Wake(box);
    }

    /// <summary>From the post-game menu, the button's event leads into the given state.</summary>
    public static void EnterFromPostGame(ValvorioEvent button, GameState state)
    {
        ValvorioGame.goToState(GameState.postGameState, false, true);
        EventManager.TriggerEvent(button);
        Host.RunSeconds(1f);
        Assert.Same(state, ValvorioGame.Instance.currentState);
    }

    public static void Open(GiftButton box)
    {
        for (int tap = 0; tap < 5; tap++) box.UI_onTap();
        Host.RunSeconds(1.5f);
    }

    /// <summary>The prize machine view: drawers, lever, coin stream and buttons, and the prefabs it loads (stream coin, token visual).</summary>
    public static WinPrizeStateUI PrizeMachine()
    {
        var coin = Scene.Prefab<CoinStreamCoin>("CoinStreamCoin");
        coin.Set("cachedTransform", coin.transform).Set("deviationCurves", new[] { line }).Set("movementDuration", 0.2f);
        Scene.Prefab("UITokenPrize");
        foreach (WeaponID id in WeaponManager.normalWeapons) Scene.Prefab("WeaponVisuals/" + id);
        foreach (GameObject character in Resources.LoadAll<GameObject>("CharacterSelectors"))
            character.transform.Child<PlayerWeaponSelector>("Model").Child<WeaponBone>("Hand");
        var ui = Inactive<WinPrizeStateUI>("WinPrize");
        var machine = ui.Child<DrawerAppearance>("Machine");
        var drawers = new SlideDrawerTweener[4];
        for (int i = 0; i < 4; i++)
        {
            drawers[i] = machine.Child<SlideDrawerTweener>("Drawer" + i);
            drawers[i].Set("visual", drawers[i].Child<Transform>("Visual")).Set("targetIn", drawers[i].Child<Transform>("In")).Set("targetOut", drawers[i].Child<Transform>("Out"))
                .Set("particleSource", drawers[i].Child<Transform>("Paper")).Set("curveOpen", line).Set("curveClose", line);
        }
        machine.Set("drawers", drawers).Set("cachedTransform", machine.transform).Set("leverPullTransform", machine.Child<Transform>("Lever"))
            .Set("reminderShakeCurve", line).Set("explosionScaleCurve", line).Set("visualScaleCurve", line).Set("leverPullCurve", line)
            .Set("explosionParticles", machine.gameObject.AddComponent<ParticleSystem>()).Set("visualRootOffsetDown", machine.Child<Transform>("Down").gameObject)
            .Set("visualRootCenter", machine.Child<Transform>("Center").gameObject).Set("visualRootCenterEffects", machine.Child<Transform>("Effects").gameObject);
        var stream = ui.Child<CoinStream>("Stream").Set("m_origin", ui.Child<Transform>("From")).Set("m_target", ui.Child<Transform>("To"));
        ((Transform)stream.Get("m_target")).position = Vector3.up;
        var burst = ui.Child<CoinParticleBurst>("Burst");
        burst.Set("m_system", burst.gameObject.AddComponent<ParticleSystem>());
        ui.Set("grid", ui.Child<UIGrid>("Grid")).Set("drawerAnimation", machine).Set("coinStream", stream).Set("prizeNameLabel", Scene.Label(ui, "PrizeName"))
            .Set("tokenParticles", ui.gameObject.AddComponent<ParticleSystem>());
        foreach (string button in new[] { "winPrizeButton", "playAsButton", "rerollButton", "backButton" }) ui.Set(button, ui.Child<ValvorioButton>(button));
        return Wake(ui);
    }
}
