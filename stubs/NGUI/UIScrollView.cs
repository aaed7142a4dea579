// Stand-in for NGUI's UIScrollView, UIDragScrollView and UICenterOnChild (the NGUI library is not rebuilt):
// there is no dragging here; centring on a child moves the scroll view at once so the child sits at the
// centre of the panel's view, reports the child as centredObject and raises the scroll view's onStoppedMoving.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    /// <summary>Raised when a drag starts (no input drags here).</summary>
    public OnDragNotification onDragStarted;

    /// <summary>Raised when the view comes to rest after a move.</summary>
    public OnDragNotification onStoppedMoving;

    /// <summary>Moves the view by the local offset (in the scroll view's own space) and keeps its panel's clip centred where it was on screen.</summary>
    internal void MoveView(Vector3 localOffset)
    {
        localOffset.z = 0f;
        Transform t = transform;
        Vector3 scale = t.localScale;
        t.localPosition -= t.localRotation * new Vector3(localOffset.x * scale.x, localOffset.y * scale.y, 0f);
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset += new Vector2(localOffset.x, localOffset.y);
        if (onStoppedMoving != null) onStoppedMoving();
    }

    /// <summary>The centre of the view, in the scroll view's own space.</summary>
    internal Vector3 ViewCentre()
    {
        UIPanel panel = GetComponent<UIPanel>();
        return panel != null ? (Vector3)panel.clipOffset : Vector3.zero;
    }
}

public class UIDragScrollView : MonoBehaviour
{
    /// <summary>The scroll view a drag on this object would move.</summary>
    public UIScrollView scrollView;
}

public class UICenterOnChild : MonoBehaviour
{
    GameObject mCentered;

    /// <summary>The child last centred on.</summary>
    public GameObject centeredObject { get { return mCentered; } }

    public void CenterOn(Transform target)
    {
        if (target == null) return;
        mCentered = target.gameObject;
        UIScrollView view = GetComponentInParent<UIScrollView>();
        if (view == null) return;
        Vector3 offset = view.transform.InverseTransformPoint(target.position) - view.ViewCentre();
        view.MoveView(offset);
    }
}
