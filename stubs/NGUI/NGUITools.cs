// Stand-in for NGUI's NGUITools helpers (the NGUI library is not rebuilt): the ones the game calls.
using UnityEngine;

public static class NGUITools
{
    /// <summary>Instantiates the prefab under the parent, at the parent's origin, with unit scale and the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = (GameObject)Object.Instantiate(prefab, parent != null ? parent.transform : null);
        Transform t = go.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        if (parent != null) go.layer = parent.layer;
        return go;
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    public static T AddMissingComponent<T>(GameObject go) where T : Component
    {
        T found = go.GetComponent<T>();
        return found != null ? found : go.AddComponent<T>();
    }

    /// <summary>Marks an object as changed for the editor's save; there is no editor here.</summary>
    public static void SetDirty(Object obj) { }
}
