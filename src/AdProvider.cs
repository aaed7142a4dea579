/*
 * Base for ad providers: createInstance puts each provider on its own GameObject under one shared
 * root and names it after initialize runs. showAndTell raises the shared opened event before the
 * subclass's show, and subclasses call signalClose to raise the shared closed event.
 */
using System;
using UnityEngine;

// base class for ad providers
public abstract class AdProvider : MonoBehaviour
{
    private static Transform parent;
    public static event Action adOpenedEvent;	// ad was shown
    public static event Action adClosedEvent; // no ad shown

    protected string serviceName;

    public static AdProvider createInstance<T>() where T : AdProvider
    {
        if( parent == null )
        {
            parent = new GameObject( "AdServiceRoot" ).transform;
            parent.SetAsFirstSibling();
        }

        GameObject container = new GameObject( "AdProvider" );
        container.transform.parent = parent;
        container.transform.SetAsLastSibling();
        AdProvider createdAdProvider = container.AddComponent<T>();
        // initialize must run before the next line, because subclasses set serviceName there and
        // the object's name is copied from it.
        createdAdProvider.initialize();
        createdAdProvider.name = createdAdProvider.serviceName;

        return createdAdProvider;
    }

    public void showAndTell()
    {
        if( adOpenedEvent != null )
        { adOpenedEvent(); }

        show();
    }

    protected void signalClose()
    {
        if( adClosedEvent != null )
        { adClosedEvent(); }
    }

    protected virtual void initialize() { }
    public abstract bool hasAdPreloaded();
    protected abstract void show();
}
