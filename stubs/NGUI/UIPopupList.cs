// Stand-in for NGUI's UIPopupList (the NGUI library is not rebuilt): keeps its items and its value; a new
// value raises onChange, with UIPopupList.current set to the list. No popup is shown.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
    /// <summary>The list raising onChange, while it does.</summary>
    public static UIPopupList current;

    public List<string> items = new List<string>();

    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mValue;

    public string value
    {
        get { return mValue; }
        set
        {
            if (mValue == value) return;
            mValue = value;
            UIPopupList previous = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = previous; }
        }
    }

    public void Clear() { items.Clear(); }
}
