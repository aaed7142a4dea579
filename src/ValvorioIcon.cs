/*
 * Keeps an NGUI sprite tinted with the current palette's primary colour, re-tinting it on palette
 * changes while enabled unless ignoreThemeColor is set, and lets callers swap its sprite by name.
 */
using UnityEngine;

public class ValvorioIcon : MonoBehaviour
{
    public UISprite icon;

    [SerializeField] private bool ignoreThemeColor;

    // MonoBehaviour functions -------------------------------------

    private void OnEnable()
    {
        if (!ignoreThemeColor)
        {
            // Removing the handler before adding it keeps it from being subscribed twice.
            ThemeManager.paletteChangedEvent -= themeSetup;
            ThemeManager.paletteChangedEvent += themeSetup;
        }
        themeSetup(ThemeManager.currentPalette);
    }

    private void OnDisable()
    {
        ThemeManager.paletteChangedEvent -= themeSetup;
    }

    private void setDefaults()
    {
        ColorPalette palette = ColorLibrary.getPalette(PaletteID.Default);
        icon.color = palette.primary;

        if (icon.atlas == null)
        {
            icon.atlas = DefaultValues.getDefaultAtlas();
        }
    }

    private void themeSetup(ColorPalette _palette)
    {
        if (!ignoreThemeColor)
        {
            icon.color = _palette.primary;
        }
    }

    public void setSprite(string _spriteName)
    {
        icon.spriteName = _spriteName;
    }
}
