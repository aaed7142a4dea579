using UnityEngine;

/// <summary>
/// Provides a generic pool for breaks
/// </summary>
public class GenericBreakPooler : MonoBehaviour
{
    /// <summary>
    /// Same ring logic as BreakPooler, but for BreakGeneric items.
    /// </summary>
    private BreakGeneric[] pooledObjects;
    private int maxPoolIndex;
    private int currentIndexValue;


    /// <summary>
    /// Sets the reference.
    /// </summary>
    private void Awake()
    {
        GameQuality.gameQualityChanged += optimize;
    }

    /// <summary>
    /// Returns the next pooled items
    /// </summary>
    /// <returns></returns>
    public BreakGeneric getNext()
    {
        // Wraps within the active count; an empty pool divides by zero.
        currentIndexValue = ((currentIndexValue + 1) % maxPoolIndex);
        return pooledObjects[currentIndexValue];
    }

    /// <summary>
    /// Adds an element to the pool.
    /// </summary>
    /// <param name="_objects">Item(s) to pool.</param>
    public void addObjects(BreakGeneric[] _objects)
    {
        pooledObjects = _objects;
        maxPoolIndex = _objects.Length;
        // Applies the current quality at once.
        optimize(GameQuality.isUsingLowQuality);
    }

    /// <summary>
    /// Limits the used part of the pool on low quality.
    /// </summary>
    public void optimize(bool optimize)
    {
        if (optimize == true)
        {
            // 35 items on low quality use 12.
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
