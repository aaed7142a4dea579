/*
 * Tests theme colours. Widgets take their colours from ThemeManager.currentPalette, and each Foo
 * event moves to another palette in the colour library. Shown widgets are recoloured at once, and
 * hidden ones when they are shown again. Palette adds test palettes to the library and rebuilds
 * its lookup, while Widget wires a themed widget while it is inactive and then wakes it. Other
 * checks: a palette assigned before the first read is kept, and a destroyed dimmer quad no longer
 * recolours its shared material.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ThemeTests : GameTest
{
    /// <summary>Test data: palettes with nine distinct colours, added to the made colour library.</summary>
    static ColorPalette Palette(PaletteID id)
    {
        // The red channel runs from 0.1 to 0.9 across the nine colours and green is the palette id
        // over ten. So the colours within a palette differ, and palettes with different ids differ
        // too.
        var palette = new ColorPalette { id = id, colors = Enumerable.Range(1, 9).Select(i => new Color(i / 10f, (int)id / 10f, 0f)).ToList() };
        ColorLibrary.Instance.palettes.Add(palette);
        // The library is rebuilt after each add so that its lookup includes the new palette.
        ColorLibrary.rebuildDictionary();
        return palette;
    }

    /// <summary>A themed widget as a menu holds it, woken once its sprite or label is set.</summary>
    static T Widget<T>(Action<T> wire) where T : MonoBehaviour
    {
        // The widget is made inactive so wire can set its sprite or label before the widget's
        // start-up code reads them.
        T widget = EconomyContent.Inactive<T>(typeof(T).Name);
        wire(widget);
        return EconomyContent.Wake(widget);
    }

    ValvorioColorSprite sprite;
    ValvorioLabel label;
    ValvorioIcon icon;
    ValvorioUIBackground background;

    /// <summary>
    /// Each widget type takes a different palette entry: the colour sprite the secondary, the label
    /// the text colour, the icon the primary and the background the first colour.
    /// </summary>
    void AssertColours(ColorPalette palette)
    {
        Assert.Equal(palette.secondary, sprite.sprite.color);
        Assert.Equal(palette.text, label.label.color);
        Assert.Equal(palette.primary, icon.icon.color);
        Assert.Equal(palette.colors[0], background.sprite.color);
    }

    [Fact]
    public void PaletteChangeRecoloursShownWidgetsAndHiddenOnesShownAgainAfterAFullCycle()
    {
        Scene.BootToMenu();
        sprite = Widget<ValvorioColorSprite>(w => w.sprite = w.gameObject.AddComponent<UISprite>());
        label = Widget<ValvorioLabel>(w => w.label = w.gameObject.AddComponent<UILabel>());
        icon = Widget<ValvorioIcon>(w => w.icon = w.gameObject.AddComponent<UISprite>());
        background = Widget<ValvorioUIBackground>(w => w.sprite = w.gameObject.AddComponent<UISprite>());
        // This icon ignores the theme, so once set to black it must keep that colour through a
        // palette change.
        var plain = Widget<ValvorioIcon>(w => w.Set("ignoreThemeColor", true).icon = w.gameObject.AddComponent<UISprite>());
        plain.icon.color = Color.black;
        // The booted palette is SmashyRed, and the first Foo event moves from it to DarkGrey, the
        // first palette added here.
        ColorPalette red = ThemeManager.currentPalette, grey = Palette(PaletteID.DarkGrey);
        Assert.Equal(PaletteID.SmashyRed, red.id);
        AssertColours(red);
        foreach (PaletteID id in new[] { PaletteID.Default, PaletteID.Monochrome, PaletteID.Disabled, PaletteID.Orange }) Palette(id);

        EventManager.TriggerEvent(ValvorioEvent.Foo);
        Assert.Same(grey, ThemeManager.currentPalette);
        AssertColours(grey);
        Assert.Equal(Color.black, plain.icon.color);

        MonoBehaviour[] widgets = { sprite, label, icon, background };
        // Hidden widgets miss the palette changes and keep grey until they are shown.
        foreach (var w in widgets) w.gameObject.SetActive(false);
        for (int i = 0; i < 5; i++) EventManager.TriggerEvent(ValvorioEvent.Foo); // past the last it wraps to the first, and on round to red
        AssertColours(grey);
        foreach (var w in widgets) w.gameObject.SetActive(true);
        // Shown again, the widgets take the palette now current, which after the full cycle is
        // red.
        Assert.Same(red, ThemeManager.currentPalette);
        AssertColours(red);
    }

    [Fact]
    public void APaletteSetBeforeTheFirstReadIsKept()
    {
        // No boot runs here, so this assignment comes before any read of currentPalette, and the
        // read returns this same object.
        var grey = new ColorPalette { id = PaletteID.DarkGrey, colors = Enumerable.Repeat(Color.grey, 9).ToList() };
        ThemeManager.currentPalette = grey;
        Assert.Same(grey, ThemeManager.currentPalette);
    }

    [Fact]
    public void ADestroyedDimmerQuadLeavesTheSharedMaterialToLaterPalettes()
    {
        Scene.BootToMenu();
        Palette(PaletteID.DarkGrey);
        var dimmer = new GameObject("Dimmer").AddComponent<GameDimmerQuad>();
        var quad = dimmer.gameObject.AddComponent<MeshRenderer>();
        Material shared = quad.sharedMaterial = new Material(Shader.Find("Default"));
        // initialize colours the shared material from the current palette, and red records that
        // colour.
        dimmer.Set("myRenderer", quad).initialize();
        Color red = shared.color;

        UnityEngine.Object.Destroy(dimmer.gameObject);
        // One frame lets the destroy happen before the palette changes.
        Host.RunFrames(1);
        EventManager.TriggerEvent(ValvorioEvent.Foo);
        // The destroyed dimmer no longer recolours the shared material, so it keeps its earlier
        // colour.
        Assert.Equal(red, shared.color);
    }
}
