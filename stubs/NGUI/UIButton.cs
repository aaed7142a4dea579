// Stand-in for NGUI's UIButton and UIEventTrigger (the NGUI library is not rebuilt): they keep their lists of
// EventDelegates and execute them when the press and click messages reach them (there is no input here;
// a test sends them with SendMessage("OnPress", true) or SendMessage("OnClick")).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (enabled) EventDelegate.Execute(onClick);
    }
}

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();

    void OnPress(bool pressed)
    {
        if (enabled) EventDelegate.Execute(pressed ? onPress : onRelease);
    }
}
