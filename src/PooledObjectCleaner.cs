using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Provides the framework for object disposal and cleanup
/// </summary>
public class PooledObjectCleaner : MonoBehaviour
{
    /// <summary>
    /// First renderer of each pooled object; its parent is taken as the pooled object.
    /// </summary>
    private static List<Renderer> pooledObjectRenderers;
    /// <summary>
    /// Checks five items a frame to spread the cost.
    /// </summary>
    private static int testItemsPerFrame = 5;
    private static int index;
    private static int totalCount;
    private static GameObject currentElement;

    /// <summary>
    /// Adds an element to the pool
    /// </summary>
    /// <param name="_object"></param>
    public static void Add(GameObject _object)
    {
        // Objects without a renderer add null and later throw in the checks.
        Renderer renderer = _object.GetComponentInChildren<Renderer>();
        if (pooledObjectRenderers == null)
        {
            // Created on the first Add.
            pooledObjectRenderers = new List<Renderer>(300);
        }

        pooledObjectRenderers.Add(renderer);
        // Cached for the modulo in testItems.
        totalCount = pooledObjectRenderers.Count;
    }


    /// <summary>
    /// Subscribes to the game events.
    /// </summary>
    private void Awake()
    {
        GameModule.exitGame += OnGameExit;
        GameModule.gameStarting += OnGameStart;
        // A load transition hides every pooled object.
        ValvorioGame.loadTransitionEvent += returnAllToPool;
    }


    private void OnDestroy()
    {
        GameModule.exitGame -= OnGameExit;
        GameModule.gameStarting -= OnGameStart;
        ValvorioGame.loadTransitionEvent -= returnAllToPool;
        // The list is static: let the destroyed scene's objects go with this cleaner.
        pooledObjectRenderers = null;
        totalCount = 0;
    }


    private void OnGameStart()
    {
        enabled = true;
    }


    private void OnGameExit()
    {
        enabled = false;
    }

    // Provides a coroutine responsible for removing objects that are disposable
    private System.Collections.IEnumerator poolReturner()
    {
        // Runs one pass a frame while the component is enabled.
        while (enabled)
        {
            yield return null;
            testItems(testItemsPerFrame);
        }
    }

    // Initializes the coroutine
    private void OnEnable()
    {
        // Stops any old loop so only one runs.
        StopAllCoroutines();
        StartCoroutine(poolReturner());
    }

    // Stops the coroutine
    private void OnDisable()
    {
        StopAllCoroutines();
        // Clears the static field so it holds no object.
        currentElement = null;
    }

    // Returns all items to the pool
    [ContextMenu("Return all to pool")]
    private void returnAllToPool()
    {
        // Nothing to return before the first Add creates the list.
        if (pooledObjectRenderers == null) return;
        int cachedCount = pooledObjectRenderers.Count;
        for (int i = 0; i < cachedCount; i++)
        {
            currentElement = pooledObjectRenderers[i].transform.parent.gameObject;
            PropBreakPool.returnToPool(pooledObjectRenderers[i].transform.parent.gameObject);
        }
    }


    private static void testItems(int _count)
    {
        // Nothing to test before the first Add.
        if (totalCount == 0) return;
        for (int i = 0; i < _count; i++)
        {
            // Moves round the list across frames.
            index = (index + 1) % totalCount;
            currentElement = pooledObjectRenderers[index].transform.parent.gameObject;
            // Hides only active objects no camera sees.
            if (currentElement.activeInHierarchy == true && pooledObjectRenderers[index].isVisible == false)
            {
                PropBreakPool.returnToPool(pooledObjectRenderers[index].transform.parent.gameObject);
            }
        }
        currentElement = null;
    }
}
