// Stand-in for NGUI's UIProgressBar (the NGUI library is not rebuilt): keeps a value from 0 to 1, snapped to
// numberOfSteps when there are more than one; a change raises onChange. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public int numberOfSteps;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    float mValue = 1f;

    public float value
    {
        get
        {
            if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
            return mValue;
        }
        set
        {
            float before = this.value;
            mValue = Mathf.Clamp01(value);
            if (this.value != before) EventDelegate.Execute(onChange);
        }
    }
}
