using UnityEngine;

/// <summary>
/// Base for board items whose physics are switched on and off; subclasses override both methods.
/// </summary>
public class ActivableObject : MonoBehaviour
{
    /// <summary>
    /// Enables the physics of the board item.
    /// </summary>
    public virtual void activate()
    {
        // Shown only when a subclass does not override activate.
        Debug.Log("base");
    }

    /// <summary>
    /// Freezes the physics of the board item.
    /// </summary>
    public virtual void deactivate()
    {
    }
}
