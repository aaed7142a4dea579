// Stand-in for NGUI's UIGrid (the NGUI library is not rebuilt): lays its active children out in cells,
// in their sibling order, on Start, on Reposition and on the frame after repositionNow is set.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public enum Sorting { None }

    /// <summary>The direction children follow each other (a layout setting of the prefab; the game's scripts leave it).</summary>
    public Arrangement arrangement = Arrangement.Horizontal;

    public float cellWidth = 200f;

    /// <summary>The step between rows of a vertical grid (a layout setting of the prefab; the game's scripts leave it).</summary>
    public float cellHeight = 200f;

    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;

    public Sorting sorting = Sorting.None;

    bool mReposition;

    /// <summary>Setting it asks for a reposition on the next Update.</summary>
    public bool repositionNow
    {
        get { return mReposition; }
        set { if (value) mReposition = true; }
    }

    void Start() { Reposition(); }

    void Update()
    {
        if (mReposition) Reposition();
    }

    /// <summary>The active children, in the order the grid lays them out.</summary>
    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf) list.Add(child);
        }
        return list;
    }

    /// <summary>Makes the transform a child of the grid (keeping its world placement) and lays the grid out.</summary>
    public void AddChild(Transform trans)
    {
        if (trans == null) return;
        trans.SetParent(transform, true);
        Reposition();
    }

    /// <summary>Puts child i at i cells along the arrangement, the whole line shifted so the pivot sits at the grid's origin.</summary>
    public void Reposition()
    {
        mReposition = false;
        List<Transform> children = GetChildList();
        if (children.Count == 0) return;
        bool horizontal = arrangement == Arrangement.Horizontal;
        float spanX = horizontal ? (children.Count - 1) * cellWidth : 0f;
        float spanY = horizontal ? 0f : (children.Count - 1) * cellHeight;
        Vector2 po = UIWidget.PivotOffset(pivot);
        float shiftX = -po.x * spanX;
        float shiftY = (1f - po.y) * spanY;
        for (int i = 0; i < children.Count; i++)
        {
            Vector3 pos = children[i].localPosition;
            pos.x = (horizontal ? i * cellWidth : 0f) + shiftX;
            pos.y = (horizontal ? 0f : -i * cellHeight) + shiftY;
            children[i].localPosition = pos;
        }
    }
}
