/*
 * Keeps one shared arrow, built from a Resources prefab on first use, that points down at a target
 * renderer from just above its bounds. stickToTarget creates or reactivates it and sets the
 * target. LateUpdate places it each frame on the bounds point nearest a spot 10 units above the
 * centre, then 1 unit higher. If it is created or reused in a menu state, it stays hidden until a
 * game state is entered. Entering a game state hooks hide to that state's exit, and a destroyed
 * target returns the arrow to the pool.
 */
using UnityEngine;

public class FloatingArrow : MonoBehaviour
{
    private const string PREFAB_NAME = "FloatingArrow";

    public Transform myTransform;
    public Renderer targetRenderer;
    
    public bool isDestroyed { get; private set; }

    private static FloatingArrow pooledInstance;

    /// <summary>
    /// Example: bounds centre (0,2,0) with extents (1,1,1) gives probe (0,12,0), clamped to the top
    /// face (0,3,0), final (0,4,0).
    /// </summary>
    private Vector3 positionOffsetBeforeCalculatingBounds = Vector3.up * 10;
    private Vector3 finalPositionOffset = Vector3.up*1;

    public static void stickToTarget(Renderer _targetRenderer)
    {
        if (pooledInstance == null)
        {
            GameObject instance = Instantiate(Resources.Load<GameObject>(PREFAB_NAME));
            
            pooledInstance = instance.GetComponent<FloatingArrow>();

            // Aims the arrow's forward axis straight down, with its up along world forward.
            pooledInstance.myTransform.rotation = Quaternion.LookRotation(Vector3.down, Vector3.forward);

            // A fresh instance also starts hidden when created during a menu state.
            if (TopGameState.Instance.currentState == TopGameState.anyMenuState)
            {
                pooledInstance.hide();
            }            
        }
        else
        {
            pooledInstance.restoreFromPool();
        }

        pooledInstance.targetRenderer = _targetRenderer;

    }

    void Reset()
    {
        myTransform = transform;
    }

    void Update()
    {
        if (targetRenderer == null)
        {
            hideToPool();
            return;
        }
    }

    void LateUpdate()
    {
        if (targetRenderer == null)
        {
            return;
        }

        myTransform.position = targetRenderer.bounds.center;
        myTransform.position += positionOffsetBeforeCalculatingBounds;
        myTransform.position = targetRenderer.bounds.ClosestPoint(myTransform.position);
        myTransform.position += finalPositionOffset;
        
    }

    void restoreVisibility()
    {
        // Hooks hide to the game state's exit so the arrow disappears when gameplay is left;
        // remove-then-add keeps one subscription.
        TopGameState.anyGameState.exitStateEvent -= hide;
        TopGameState.anyGameState.exitStateEvent += hide;
        TopGameState.anyGameState.enterStateEvent -= restoreVisibility;
        gameObject.SetActive(true);
    }

    void hide()
    {
        // Drops the exit hook and waits for the next game-state entry; restoreVisibility later
        // swaps these subscriptions back.
        TopGameState.anyGameState.exitStateEvent -= hide;
        gameObject.SetActive(false);
        TopGameState.anyGameState.enterStateEvent -= restoreVisibility;
        TopGameState.anyGameState.enterStateEvent += restoreVisibility;
    }

    void restoreFromPool()
    {
        if (TopGameState.Instance.currentState == TopGameState.anyMenuState)
        {
            hide();
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    void hideToPool()
    {
        // Stops a later game-state entry from reactivating the pooled arrow.
        TopGameState.anyGameState.enterStateEvent -= restoreVisibility;
        gameObject.SetActive(false);
    }
}
