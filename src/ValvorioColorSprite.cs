/*
 * Keeps a sprite tinted with one palette color and retints it whenever ThemeManager reports a
 * palette change while the component is enabled.
 */
using UnityEngine;

public class ValvorioColorSprite : MonoBehaviour
{
    public UISprite sprite;

    public PaletteColor preferredColor = PaletteColor.Secondary;

    // --------------------------------------------------------------------------- 
    // Start / Update
    // --------------------------------------------------------------------------- 

    protected void OnEnable()
    {
        // Removing before adding leaves a single subscription even if the handler is still
        // attached, and the immediate call picks up palette changes missed while disabled.
        ThemeManager.paletteChangedEvent -= themeSetup;
        ThemeManager.paletteChangedEvent += themeSetup;
        themeSetup(ThemeManager.currentPalette);
    }
    protected void OnDisable()
    {
        ThemeManager.paletteChangedEvent -= themeSetup;
    }

    // --------------------------------------------------------------------------- 
    // Private Functions
    // --------------------------------------------------------------------------- 
    protected virtual void setDefaults()
    {
        sprite.atlas = DefaultValues.getPointFilterAtlas();
        
        ColorPalette aPalette = ColorLibrary.getPalette(PaletteID.Default);

        themeSetup(aPalette);

        sprite.MarkAsChanged();
    }
    protected virtual void themeSetup(ColorPalette _palette)
    {
        // The enum's integer value indexes the palette's color array, so the palette needs an
        // entry at that index.
        sprite.color = _palette.colors[(int)preferredColor];
    }
}
