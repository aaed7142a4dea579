// Stand-in for NGUI's UIProgressBar (the NGUI library is not rebuilt): keeps a value from 0 to 1, snapped to
// numberOfSteps when there are more than one. Nothing is drawn.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public int numberOfSteps;

    float mValue = 1f;

    public float value
    {
        get
        {
            if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
            return mValue;
        }
        set { mValue = Mathf.Clamp01(value); }
    }
}
