// Stand-in for NGUI's UIInput (the NGUI library is not rebuilt): the text typed in (value) and the label that
// shows it. There is no keyboard here: a test sets value as typing would.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    string typed = "";

    /// <summary>The text typed in ("" before any); setting it shows it on the label.</summary>
    public string value
    {
        get { return typed; }
        set { typed = value ?? ""; label.text = typed; }
    }
}
