/*
 * Base for components that react to frenzy. Subclasses override onFrenzyEnter and onFrenzyExit,
 * which are subscribed in Awake and removed in OnDestroy.
 */
using UnityEngine;

public class OnFrenzyEnterBaseListener : MonoBehaviour
{

    protected virtual void Awake()
    {
        Frenzy.FrenzyStarted += onFrenzyEnter;
        Frenzy.FrenzyEnded += onFrenzyExit;
    }

    protected virtual void OnEnable()
    {
        // Catches up on a frenzy that started while this object was disabled.
        if (Frenzy.isInFrenzy())
        {
            onFrenzyEnter();
        }
    }

    protected virtual void onFrenzyEnter()
    {

    }

    protected virtual void onFrenzyExit()
    {

    }

    void OnDestroy()
    {
        Frenzy.FrenzyStarted -= onFrenzyEnter;
        Frenzy.FrenzyEnded -= onFrenzyExit;
    }

}
