// Stand-in for NGUI's UIWidget (the NGUI library is not rebuilt): keeps colour, alpha, depth and size;
// nothing is drawn and no anchors are kept.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    Color mColor = Color.white;
    int mWidth = 100;
    int mHeight = 100;

    public int depth { get; set; }

    /// <summary>When set, a BoxCollider on the widget follows the widget's size.</summary>
    public bool autoResizeBoxCollider { get; set; }

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = value; ResizeCollider(); }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value; ResizeCollider(); }
    }

    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    /// <summary>No anchors are kept, so there is nothing to update.</summary>
    public void UpdateAnchors() { }

    /// <summary>Nothing is drawn, so there is no geometry to rebuild.</summary>
    public void MarkAsChanged() { }

    void ResizeCollider()
    {
        if (!autoResizeBoxCollider) return;
        BoxCollider box = GetComponent<BoxCollider>();
        if (box != null) box.size = new Vector3(mWidth, mHeight, box.size.z);
    }

    /// <summary>Where the pivot sits across a box, from its left (x) and from its bottom (y), 0 to 1.</summary>
    internal static Vector2 PivotOffset(Pivot pivot)
    {
        float x = pivot == Pivot.TopLeft || pivot == Pivot.Left || pivot == Pivot.BottomLeft ? 0f
            : pivot == Pivot.TopRight || pivot == Pivot.Right || pivot == Pivot.BottomRight ? 1f : 0.5f;
        float y = pivot == Pivot.BottomLeft || pivot == Pivot.Bottom || pivot == Pivot.BottomRight ? 0f
            : pivot == Pivot.TopLeft || pivot == Pivot.Top || pivot == Pivot.TopRight ? 1f : 0.5f;
        return new Vector2(x, y);
    }
}
