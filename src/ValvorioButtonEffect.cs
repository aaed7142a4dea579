/*
 * Gives a button press feedback: on press the object pops to enlargedScale and bounces back to
 * normal size while a press sound plays, and on release a release sound plays. Reset wires both
 * handlers onto a UIEventTrigger, adding one if the object has none.
 */
using UnityEngine;

public class ValvorioButtonEffect : MonoBehaviour
{

    public Vector3 enlargedScale = Vector3.one * 1.07f;
    // --------------------------------------------------------------------------- 
    // Public Functions
    // --------------------------------------------------------------------------- 

    public static void showEffect(GameObject _object, Vector3 _enlargedScale)
    {
        // Starts at the enlarged scale and bounces down to Vector3.one over 0.2 seconds; with the
        // default 1.07 the object jumps 7% larger and settles back.
        TweenScale twn = UITweener.Begin<TweenScale>(_object, 0.2f);
        twn.method = UITweener.Method.BounceOut;
        twn.from = _enlargedScale;
        twn.to = Vector3.one;
        twn.PlayForward();
    }

    // --------------------------------------------------------------------------- 
    // Event Hookups
    // --------------------------------------------------------------------------- 

    void Reset()
    {
        // Attempt to get the event trigger component that is supposed to work with this.
        UIEventTrigger trigger = GetComponent<UIEventTrigger>();
        if (trigger == null)
        {
            trigger = gameObject.AddComponent<UIEventTrigger>();
        }
        // Hook up onPress function
        EventDelegate uiPressEffect = new EventDelegate(UI_OnPress);
        // The Contains checks keep a repeated Reset from adding either handler twice.
        if (!trigger.onPress.Contains(uiPressEffect))
        {
            trigger.onPress.Add(uiPressEffect);
        }
        // Hook up onRelease function
        uiPressEffect = new EventDelegate(UI_OnRelease);
        if (!trigger.onRelease.Contains(uiPressEffect))
        {
            trigger.onRelease.Add(uiPressEffect);
        }
        // Must set the dirty flag
        NGUITools.SetDirty(trigger);
    }

    
    public void UI_OnPress()
    {
        ValvorioButtonEffect.showEffect(gameObject, enlargedScale);
        AudioManager.playEffect(AudioID.ButtonPress);
    }

    public void UI_OnRelease()
    {
        AudioManager.playEffect(AudioID.ButtonRelease);
    }
}
