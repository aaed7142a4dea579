using UnityEngine;

/// <summary>
/// A **prop** shows up the game board on start level.
/// </summary>
public class BaseProp : AbstractDeath
{
    /// <summary>
    /// A prop has been destroyed.
    /// </summary>
    /// <param name="prop">the destroyed prop</param>
    public delegate void PropDestroyedClassDispatcher(BaseProp prop);

    /// <summary>
    /// Raised whenever a prop is destroyed.
    /// </summary>
    public static event PropDestroyedClassDispatcher PropDestroyed;

    /// <summary>
    /// Destroys the prop and raises the destroyed event.
    /// </summary>
    public override void die(bool _visualOnly = false)
    {
        // Only raises PropDestroyed; listeners handle the break effect, and _visualOnly is
        // ignored.
        OnPropDying();
    }

    /// <summary>
    /// Passes itself so listeners know which prop broke.
    /// </summary>
    private void OnPropDying()
    {
        if (PropDestroyed != null)
        {
            PropDestroyed(this);
        }
    }
}
