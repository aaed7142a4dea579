using UnityEngine;

/// <summary>
/// The parent class of all objects that are duplicated and restated (=pooled).
/// </summary>
/// <remarks>
/// A cached item is a **Pooled**. Pools have a significant purpose in reducing the number of garbage collections used in the game because a lot of `Instantiate` methods are either disabled or substituted with the pool `borrow` method.
/// See: [Best practices - Pooling](http://docs.unity3d.com/Manual/BestPracticeUnderstandingPerformanceInUnity4-4.html).
/// </remarks>
public class Pooled : MonoBehaviour
{
    /// <summary>
    /// Hides the object and returns it to the pool.
    /// </summary>
    public void returnToPool()
    {
        // Pool return only deactivates the object; the next borrow reactivates it.
        PropBreakPool.returnToPool(gameObject);
    }
}
