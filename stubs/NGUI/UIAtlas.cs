// Stand-in for NGUI's UIAtlas and UISpriteData (the NGUI library is not rebuilt): an atlas is the list of its
// sprites' names; there are no textures.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    /// <summary>The sprite of that name, or null when the atlas has none.</summary>
    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name) || spriteList == null) return null;
        foreach (UISpriteData sprite in spriteList)
            if (sprite != null && sprite.name == name) return sprite;
        return null;
    }
}

[Serializable]
public class UISpriteData
{
    public string name;
}
