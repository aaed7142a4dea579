using UnityEngine;

/// <summary>
/// Parent for all dialogs; only the most recently awakened instance is kept.
/// </summary>
public class ValvorioDialogUIRoot : MonoBehaviour
{
    // Cached Variables
    static Transform dialogRoot;

    // ---------------------------------------------------------------------------
    // Start / Update
    // ---------------------------------------------------------------------------
    void Awake()
    {
        dialogRoot = transform;
    }
    void OnDestroy()
    {
        // Cleared so the factories get null instead of a destroyed transform; a root awakened since
        // stays the dialogs' parent.
        if (dialogRoot == transform)
        {
            dialogRoot = null;
        }
    }
    // ---------------------------------------------------------------------------
    // Functions
    // ---------------------------------------------------------------------------

    public static Transform getDialogRoot()
    {
        return dialogRoot;
    }
}
