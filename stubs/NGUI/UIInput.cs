// Stand-in for NGUI's UIInput (the NGUI library is not rebuilt): keeps its value and shows it on its label;
// a new value raises onChange, Submit raises onSubmit. There is no keyboard here.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            value = value ?? "";
            if (mValue == value) return;
            mValue = value;
            if (label != null) label.text = value;
            EventDelegate.Execute(onChange);
        }
    }

    public void Submit() { EventDelegate.Execute(onSubmit); }
}
