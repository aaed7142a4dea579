using UnityEngine;

/// <summary>
/// Mandatory class that controls the object visibility for the pooling system (hides the objects which are not visible on screen).
/// </summary>
public class ReturnToPoolOnBecameHidden : MonoBehaviour
{
    private Renderer m_renderer;

    // Sets reference
    private void Awake()
    {
        m_renderer = GetComponent<Renderer>();
    }

    // Delays the CheckVisibility method
    private void OnEnable()
    {
        // Waits half a second so the renderer has a visibility state.
        Invoke("CheckVisibility", 0.5f);
    }

    // If object is not visible on screen, then call the OnBecameInvisible method
    private void CheckVisibility()
    {
        // Hides the object if it was never seen.
        if (gameObject.activeSelf && !m_renderer.isVisible)
        {
            OnBecameInvisible();
        }
    }

    // Return object to the pool
    private void OnBecameInvisible()
    {
        if (gameObject.activeSelf)
        {
            // Stops the delayed check for a hidden object.
            CancelInvoke();
            PropBreakPool.returnToPool(gameObject);
        }
    }
}
