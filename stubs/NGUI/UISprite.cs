// Stand-in for NGUI's sprite widgets UIBasicSprite, UISprite, UI2DSprite and UITexture (the NGUI library is
// not rebuilt): they keep fill amount, fill direction, atlas and sprite name; nothing is drawn.
using UnityEngine;

public class UIBasicSprite : UIWidget
{
    float mFillAmount = 1f;

    /// <summary>How much of the sprite a filled sprite shows, 0 to 1.</summary>
    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }

    /// <summary>Whether a filled sprite fills the other way.</summary>
    public bool invert { get; set; }
}

public class UISprite : UIBasicSprite
{
    public UIAtlas atlas { get; set; }

    public string spriteName { get; set; }
}

public class UI2DSprite : UIBasicSprite { }

public class UITexture : UIBasicSprite { }
