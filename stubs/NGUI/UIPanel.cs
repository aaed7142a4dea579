// Stand-in for NGUI's UIPanel and UIRoot (the NGUI library is not rebuilt): the root keeps its height in UI
// units; the panel keeps its clip region and clip offset and measures the window in UI units. Nothing is drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    Rect mClipRect;

    /// <summary>Where the panel's view is centred, in its own space (a scroll view moves it as it scrolls).</summary>
    public Vector2 clipOffset { get; set; }

    /// <summary>Keeps the clip region: its corner (x, y) and its size.</summary>
    public void SetRect(float x, float y, float width, float height)
    {
        mClipRect = new Rect(x, y, width, height);
    }

    /// <summary>The screen in UI units (scaled by the UIRoot above the panel, if any).</summary>
    public Vector2 GetWindowSize()
    {
        var size = new Vector2(Screen.width, Screen.height);
        UIRoot root = GetComponentInParent<UIRoot>();
        if (root != null && Screen.height > 0) size *= (float)root.activeHeight / Screen.height;
        return size;
    }

    /// <summary>The clip region's size once SetRect gave one, otherwise the window's size.</summary>
    public Vector2 GetViewSize()
    {
        if (mClipRect.width > 0f && mClipRect.height > 0f) return new Vector2(mClipRect.width, mClipRect.height);
        return GetWindowSize();
    }
}

public class UIRoot : MonoBehaviour
{
    /// <summary>The UI's height in UI units (the prefab's setting).</summary>
    public int manualHeight = 720;

    public int activeHeight { get { return manualHeight; } }
}
