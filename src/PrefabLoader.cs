/*
 * Loads a list of PrefabTransform spawn points over several frames, highest index first, and
 * raises loadingComplete when done. activateAllLoaded later activates them all and removes the
 * component, while forceInstantLoad finishes loading and activation in one go. lastLoadedIndex
 * records progress, so a forced load can tell which points are already spawned.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class PrefabLoader : MonoBehaviour
{
    [SerializeField]
    protected PrefabTransform[] prefabData;

    /// <summary>
    /// Lowest index loaded so far; Awake sets it to the length to mean that none is loaded.
    /// </summary>
    protected int lastLoadedIndex;

    protected string status;

    public bool debug;

    public event Action<PrefabLoader> loadingComplete;

    public void setPrefabTransformArray(PrefabTransform[] _dataArray)
    {
        prefabData = _dataArray;
    }

    static int inverseYPositionComparison(PrefabTransform _a, PrefabTransform _b)
    {
        return -yPositionComparison(_a, _b);
    }

    static int yPositionComparison(PrefabTransform _a, PrefabTransform _b)
    {
        if (_a.transform.position.y > _b.transform.position.y)
        {
            return 1;
        }
        else if (_a.transform.position.y < _b.transform.position.y)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Sorts by y, highest first; because loading runs from the end, the lowest points load first.
    /// </summary>
    public void sortPrefabTransformsByYPosition()
    {
        List<PrefabTransform> data = new List<PrefabTransform>(prefabData);
        data.Sort(inverseYPositionComparison);
        prefabData = data.ToArray();
    }


    public virtual void Awake()
    {
        lastLoadedIndex = prefabData.Length;
    }


    public virtual void activateAllLoaded()
    {
        for (int i = prefabData.Length - 1; i > -1; i--)
        {
            prefabData[i].activate();
        }
        Destroy(this);
    }

    public virtual void startDelayedLoading()
    {
        StartCoroutine(loadOneByOne());
    }

    public virtual void forceInstantLoad()
    {
        StopAllCoroutines();

        // Clamps the nothing-loaded value. With an empty list it becomes -1 and both loops are
        // skipped.
        if (lastLoadedIndex >= prefabData.Length)
        {
            lastLoadedIndex = prefabData.Length - 1;
        }
        for (int i = prefabData.Length - 1; i > lastLoadedIndex; i--)
        {
            prefabData[i].activate();
        }


        // From the cursor down, points may not be spawned yet; activate then loads them itself.
        for (int i = lastLoadedIndex; i > -1; i--)
        {
            prefabData[i].activate();
            lastLoadedIndex = i;
        }
        dispatchComplete();
    }

    protected void dispatchComplete()
    {
        if (loadingComplete != null)
        {
            loadingComplete(this);
        }
    }


    /// <summary>
    /// Loads the last point at once, then waits a frame before each index not divisible by 3: with
    /// 7 points it loads 6, waits, 5, waits, 4, 3, waits, 2, waits, 1, 0.
    /// </summary>
    protected virtual IEnumerator loadOneByOne()
    {
        int lastIndex = prefabData.Length - 1;
        if (debug)
            Debug.Log("load one by one " );
        if (lastIndex > -1)
        {
            prefabData[lastIndex].load(false);
            lastLoadedIndex = lastIndex;
            for (int i = lastIndex - 1; i > -1; i--)
            {
                if(debug)
                    Debug.Log("loading index " + i);

                if (i % 3 != 0)
                {
                    yield return null;
                }
                prefabData[i].load(false);
                lastLoadedIndex = i;
            }
        }
        dispatchComplete();
    }
}
