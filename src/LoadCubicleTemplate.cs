/*
 * Places a copy of a template under this object and removes all children again.
 */
using UnityEngine;

public class LoadCubicleTemplate : MonoBehaviour
{

    public GameObject loadTarget;

    public void LoadObject()
    {
        GameObject go = Instantiate(loadTarget);
        go.stripCloneFromName();
        go.transform.parentAndReset(transform);
    }

    public void DestroyChildren()
    {
        // Runs from the last child to the first with the count taken once, so each index stays
        // valid while DestroyImmediate removes children at once: with 3 children it destroys 2, 1,
        // 0.
        for(int c = transform.childCount,i=0;i<c;i++)
        {
            DestroyImmediate(transform.GetChild(c - 1 - i).gameObject);
        }
    }
}
