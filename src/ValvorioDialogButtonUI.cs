/*
 * Switches a dialog button between enabled and disabled: it tints the background with the default
 * palette's first or second color and turns the UIButton on or off to match.
 */
using UnityEngine;

public class ValvorioDialogButtonUI : MonoBehaviour
{
    public UILabel buttonText;
    public UISprite buttonBackground;
    public UIButton buttonLogic;

    public enum DisableButtonOption {Positive, Negative}

    // --------------------------------------------------------------------------- 
    // Public Functions
    // --------------------------------------------------------------------------- 

    public void enable()
    {
        buttonBackground.color = ColorLibrary.getPalette(PaletteID.Default).colors[0];
        buttonLogic.enabled = true;
    }
    public void disable()
    {
        buttonBackground.color = ColorLibrary.getPalette(PaletteID.Default).colors[1];
        buttonLogic.enabled = false;
    }

}
