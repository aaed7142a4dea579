/*
 * Colours a background sprite from the active palette, using the entry at preferredColor, and
 * recolours it on palette changes while enabled; setState swaps in the Disabled palette.
 */
using UnityEngine;

public class ValvorioUIBackground : MonoBehaviour
{
    public PaletteColor preferredColor;

    public UISprite sprite;
    public bool ignoreThemeColor;

    /// <summary>
    /// Set only through paletteChanged. setState does not update it, so re-enabling under the same
    /// palette id keeps the sprite's current colour.
    /// </summary>
    private PaletteID? appliedPalette;

    public void setState(SpriteDisplayState _state)
    {
        if (_state == SpriteDisplayState.Disabled)
        {
            themeSetup(ColorLibrary.getPalette(PaletteID.Disabled));
        }
        else
        {
            themeSetup(ThemeManager.currentPalette);
        }
    }

    protected void OnEnable()
    {
        ThemeManager.paletteChangedEvent -= paletteChanged;
        ThemeManager.paletteChangedEvent += paletteChanged;

        // Skips recolouring on enable when the palette id already applied still matches the
        // current one.
        if (!appliedPalette.HasValue || appliedPalette.Value != ThemeManager.currentPalette.id)
        {
            paletteChanged(ThemeManager.currentPalette);
        }
    }

    protected void OnDisable()
    {
        ThemeManager.paletteChangedEvent -= paletteChanged;
    }

    // themeSetup is virtual, so this also reaches subclass overrides.
    private void paletteChanged(ColorPalette _palette)
    {
        appliedPalette = _palette.id;
        themeSetup(_palette);
    }

    [ContextMenu("Set by current palette")]
    protected virtual void setDefaults()
    {
        sprite.atlas = DefaultValues.getPointFilterAtlas();

        ColorPalette current = ColorLibrary.getPalette(ThemeManager.currentPalette.id);
        themeSetup(current);

        sprite.MarkAsChanged();
    }

    protected virtual void themeSetup(ColorPalette _palette)
    {
        if (ignoreThemeColor)
        {
            return;
        }

        // preferredColor is cast to an index into the palette's colors array.
        sprite.color = _palette.colors[(int)preferredColor];
    }
}
