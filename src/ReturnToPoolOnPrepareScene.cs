using UnityEngine;

// Behavior that returns pooled items to their correct containers on a scene reload
public class ReturnToPoolOnPrepareScene : MonoBehaviour
{
    private void OnPrepareScene()
    {
        // Hides the object when the scene is prepared.
        PropBreakPool.returnToPool(gameObject);
    }
}
