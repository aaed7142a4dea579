/*
 * Loads a room's props across frames by running its PrefabLoaders one at a time, from the last
 * array entry down to the first. Each loader starts only after the previous one has raised
 * loadingComplete, and masterLoaderComplete is raised once entry 0 finishes. activateNow then
 * either activates everything already loaded over a few frames or, if loading is still running,
 * finishes the rest instantly. Either way the component removes itself at the end.
 */
using UnityEngine;
using System.Collections;

using System;
/// <summary>
/// Load single room gameobject via iterating between all prefabLoaders, loading each object one-by-one untill all are loaded. 
/// </summary>
public class MasterLoader : MonoBehaviour
{

    [SerializeField]
    private PrefabLoader[] loaders;

    [SerializeField]
    private GameObject[] nonPropObjectsToActivate;

    /// <summary>
    /// Index of the loader now loading; -1 means all are done. It is set only in Awake, so a later
    /// setLoaders call does not reset it.
    /// </summary>
    int currentLoaderIndex;

    public event Action masterLoaderComplete;


    public void setAdditionalActivations(GameObject[] _nonPropObjectsToActivate)
    {
        nonPropObjectsToActivate = _nonPropObjectsToActivate;
    }

    public void setLoaders(PrefabLoader[] _loaderArray)
    {
        loaders = _loaderArray;
    }

    public void Awake()
    {
        currentLoaderIndex = loaders.Length - 1;
    }

    public void activateNow()
    {
        if (isCompletelyLoaded())
        {
            StartCoroutine(activateAllLoaded());
        }
        else
        {
            forceInstantLoad();
        }
    }

    public bool isCompletelyLoaded()
    {
        return currentLoaderIndex == -1;
    }

    /// <summary>
    /// Turns on the extra objects first, then activates loaders from last to first, waiting a frame
    /// before each even index: with 5 loaders it waits before 4, 2 and 0.
    /// </summary>
    private IEnumerator activateAllLoaded()
    {
        int ix = nonPropObjectsToActivate.Length - 1;
        while (ix > -1)
        {
            nonPropObjectsToActivate[ix].SetActive(true);
            ix--;
        }


        int i = loaders.Length - 1;

        while (i > -1)
        {
            if (i % 2 == 0)
            {
                yield return null;
            }
            loaders[i].activateAllLoaded();
            i--;
        }

        destroySelf();
    }

    public void startLoading()
    {
        loadNextAndWaitForCompletion();
    }

    void loadNextAndWaitForCompletion()
    {
        // An empty list counts as fully loaded, but masterLoaderComplete is not raised.
        if (loaders.Length < 1)
        {
            currentLoaderIndex = -1;
            Debug.LogWarning("Empty MasterLoader, no PrefabLoaders.");
            destroySelf();
        }
        else
        {
            PrefabLoader loader = loaders[currentLoaderIndex];
            // Removing before adding keeps a single subscription if this loader is started again.
            loader.loadingComplete -= singleLoaderComplete;
            loader.loadingComplete += singleLoaderComplete;
            loader.startDelayedLoading();
        }
    }

    void singleLoaderComplete(PrefabLoader _completedLoader)
    {
        _completedLoader.loadingComplete -= singleLoaderComplete;

        currentLoaderIndex--;
        if (currentLoaderIndex < 0)
        {
            if (masterLoaderComplete != null)
            {
                masterLoaderComplete();
            }
        }
        else
        {
            loadNextAndWaitForCompletion();
        }
    }

    /// <summary>
    /// Loaders above the cursor have finished and only need activating. The rest, including the one
    /// now loading, are loaded and activated immediately. They are unsubscribed first, because
    /// their forced load raises loadingComplete and would otherwise advance the cursor again.
    /// </summary>
    public void forceInstantLoad()
    {
        StopAllCoroutines();

        for (int i = nonPropObjectsToActivate.Length - 1; i > -1; i--)
        {
            nonPropObjectsToActivate[i].SetActive(true);
        }

        for (int i = loaders.Length - 1; i > currentLoaderIndex; i--)
        {
            PrefabLoader loader = loaders[i];
            loader.activateAllLoaded();
        }

        for (int i = currentLoaderIndex; i > -1; i--)
        {
            PrefabLoader loader = loaders[i];
            loader.loadingComplete -= singleLoaderComplete;
            loader.forceInstantLoad();
            // Kept in step, so isCompletelyLoaded reads true once the loop ends.
            currentLoaderIndex = i - 1;
        }
        destroySelf();
    }

    void destroySelf()
    {
        StopAllCoroutines();
        Destroy(this);

    }

}
