// Stand-in for NGUI's UITable (the NGUI library is not rebuilt): Reposition stacks the active children
// downwards from the table's origin, each taking the height of the widget on it.
using UnityEngine;

public class UITable : MonoBehaviour
{
    public void Reposition()
    {
        float y = 0f;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf) continue;
            Vector3 pos = child.localPosition;
            pos.x = 0f;
            pos.y = y;
            child.localPosition = pos;
            UIWidget widget = child.GetComponent<UIWidget>();
            y -= widget != null ? widget.height : 0f;
        }
    }
}
