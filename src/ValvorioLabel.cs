using UnityEngine;

public class ValvorioLabel : MonoBehaviour
{
    public enum Style
    {
        Default,
        MenuUI,
        IngameUI,
        IngameUISmall,
        MenuUILarge,
    }

    public Style style;

    public UILabel label;
    /// <summary>
    /// This hides Behaviour.enabled. Through a ValvorioLabel reference it switches the UILabel,
    /// while Unity and Behaviour-typed references still switch this component.
    /// </summary>
    public bool enabled
    {
        get
        {
            return label.enabled;
        }
        set
        {
            label.enabled = value;
        }
    }

    /// <summary>
    /// Palette last applied by themeSetup. It is only compared on enable, so re-enabling under the
    /// same palette id skips recolouring.
    /// </summary>
    private PaletteID? appliedPalette;

    // MonoBehaviour functions ---------------------------------

    private void OnEnable()
    {
        ThemeManager.paletteChangedEvent -= themeSetup;
        ThemeManager.paletteChangedEvent += themeSetup;

        if (!appliedPalette.HasValue || appliedPalette.Value != ThemeManager.currentPalette.id)
        {
            themeSetup(ThemeManager.currentPalette);
        }
    }

    private void OnDisable()
    {
        ThemeManager.paletteChangedEvent -= themeSetup;
    }

    private void setDefaults()
    {
        ColorPalette palette = ColorLibrary.getPalette(PaletteID.Default);
        label.applyGradient = false;
        label.color = palette.text;
        label.fontSize = 54;
        label.supportEncoding = false;

        // Set a default font if one isn't assigned already
        if (label.trueTypeFont == null && label.bitmapFont == null)
        {
            label.trueTypeFont = DefaultValues.getDefaultFont();
        }
    }

    /// <summary>
    /// Available from the component's context menu in the editor.
    /// </summary>
    [ContextMenu("Apply selected style")]
    public void applySetStyle()
    {
        applyStyle(DefaultValues.getLabelStyle(style));
    }

    /// <summary>
    /// Sets font, size and effect but never colour; colour comes only from the palette through
    /// themeSetup.
    /// </summary>
    public void applyStyle(LabelStyle _style)
    {
        label.trueTypeFont = _style.dynamicFont;
        label.fontSize = _style.fontSize;
        label.symbolStyle = NGUIText.SymbolStyle.None;
        label.supportEncoding = false;
        label.effectStyle = _style.effectStyle;
        label.effectDistance = _style.effectParameters;
        label.applyGradient = false;
    }

    private void themeSetup(ColorPalette _palette)
    {
        label.color = _palette.text;
        appliedPalette = _palette.id;
    }

    /// <summary>
    /// Text is set as given, unlike the dialogs, which upper-case theirs.
    /// </summary>
    public void setText(string _text)
    {
        label.text = _text;
    }

}
