// Stand-in for NGUI's UILabel and UIFont (the NGUI library is not rebuilt): the label keeps its text, font,
// size, alignment and effect settings; no text is laid out or drawn.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline }

    string mText = "";

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public Font trueTypeFont { get; set; }

    public UIFont bitmapFont { get; set; }

    public int fontSize { get; set; } = 16;

    public NGUIText.Alignment alignment { get; set; }

    public NGUIText.SymbolStyle symbolStyle { get; set; } = NGUIText.SymbolStyle.Normal;

    public bool supportEncoding { get; set; } = true;

    public Effect effectStyle { get; set; }

    public Vector2 effectDistance { get; set; } = Vector2.one;

    public bool applyGradient { get; set; }
}

/// <summary>A bitmap font asset; labels here only keep the reference.</summary>
public class UIFont : MonoBehaviour { }
