using UnityEngine;

/// <summary>
/// Describes the duplication process of the **propbreak** (required for optimization)
/// </summary>
public class BreakPooler : MonoBehaviour
{
    /// <summary>
    /// Hands out objects in a ring, reusing the oldest first.
    /// </summary>
    private GameObject[] pooledObjects;
    private int maxPoolIndex;
    private int currentIndexValue;


    /// <summary>
    /// Sets the reference.
    /// </summary>
    private void Awake()
    {
        // Shrinks or grows the active part of the pool when quality changes.
        GameQuality.gameQualityChanged += optimize;
    }

    /// <summary>
    /// Returns the next pooled items
    /// </summary>
    /// <returns></returns>
    public GameObject getNext()
    {
        // Starts at index 1 and wraps; divides by zero if the pool is empty.
        currentIndexValue = ((currentIndexValue + 1) % maxPoolIndex);
        return pooledObjects[currentIndexValue];

    }

    /// <summary>
    /// Adds an element to the pool.
    /// </summary>
    /// <param name="_objects">Item(s) to pool.</param>
    public void addObjects(GameObject[] _objects)
    {
        pooledObjects = _objects;
        maxPoolIndex = _objects.Length;
        // Applies the current quality at once so low quality starts small.
        optimize(GameQuality.isUsingLowQuality);
    }

    /// <summary>
    /// Limits the used part of the pool on low quality.
    /// </summary>
    public void optimize(bool optimize)
    {
        if (optimize == true)
        {
            // A third of the pool plus one, so 30 items give 11 and 2 give 1.
            maxPoolIndex = 1 + (pooledObjects.Length / 3);
        }
        else
        {
            maxPoolIndex = pooledObjects.Length;
        }

        // The modulo in getNext wraps this value back into range.
        currentIndexValue = Mathf.Clamp(currentIndexValue, 0, maxPoolIndex);
    }

    private void OnDestroy()
    {
        // Unsubscribes from the static event.
        GameQuality.gameQualityChanged -= optimize;
    }
}
