/*
 * Keeps one shared arrow object, built from a Resources prefab on first use, that sits in front of
 * a target renderer's bounds. stickToTarget creates or reactivates it and sets its target.
 * LateUpdate then moves it each frame to the point of the bounds nearest a spot below and behind
 * the centre. It returns to the pool when the target is destroyed or NextRoomDoor.doorBroken
 * fires. If it is restored while a menu state is current, it stays hidden until a game state is
 * entered.
 */
using UnityEngine;

public class DoorArrow : MonoBehaviour
{
    private const string PREFAB_NAME = "DoorArrow";

    public Transform myTransform;
    public Renderer targetRenderer;
    
    public bool isDestroyed { get; private set; }

    /// <summary>
    /// Single instance shared by all callers; a second stickToTarget call moves the same arrow to
    /// the new target instead of creating another.
    /// </summary>
    private static DoorArrow pooledInstance;

    /// <summary>
    /// Offsets in world units: the first moves the probe point 5 down and 10 back from the bounds
    /// centre before clamping, the second moves the clamped point 1 further back.
    /// </summary>
    private Vector3 positionOffsetBeforeCalculatingBounds = Vector3.down * 5 + Vector3.back*10;
    private Vector3 finalPositionOffset = Vector3.back*1;

    public static void stickToTarget(Renderer _targetRenderer)
    {
        if (pooledInstance == null)
        {
            GameObject instance = Instantiate(Resources.Load<GameObject>(PREFAB_NAME));
            
            pooledInstance = instance.GetComponent<DoorArrow>();
            
            // Points the arrow's forward axis along world forward with world up as its up.
            pooledInstance.myTransform.rotation = Quaternion.LookRotation(Vector3.forward, Vector3.up);
                      
        }
        else
        {
            pooledInstance.restoreFromPool();
        }

        pooledInstance.targetRenderer = _targetRenderer;
        // Removing before adding keeps the handler subscribed once, since every call reuses the
        // same instance.
        NextRoomDoor.doorBroken -= pooledInstance.hideOnDoorBreak;
        NextRoomDoor.doorBroken += pooledInstance.hideOnDoorBreak;
        
    }

    void Reset()
    {
        myTransform = transform;
    }

    void Update()
    {
        // Unity's null check is true for a destroyed object, so the arrow pools itself once its
        // target is gone.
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

        // Example: bounds centre (0,2,0) with extents (1,1,1) gives probe (0,-3,-10), clamped to
        // (0,1,-1), final (0,1,-2).
        myTransform.position = targetRenderer.bounds.center;
        myTransform.position += positionOffsetBeforeCalculatingBounds;
        myTransform.position = targetRenderer.bounds.ClosestPoint(myTransform.position);
        myTransform.position += finalPositionOffset;
        
    }

    void restoreVisibility()
    {
        TopGameState.anyGameState.enterStateEvent -= restoreVisibility;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Hidden only until any game state is entered; restoreVisibility unsubscribes itself when it
    /// runs, so it fires once.
    /// </summary>
    void hide()
    {
        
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

    /// <summary>
    /// Leaves both events so a later game-state entry or door break cannot touch the pooled arrow;
    /// stickToTarget resubscribes the door handler.
    /// </summary>
    void hideToPool()
    {
        NextRoomDoor.doorBroken -= hideOnDoorBreak;
        TopGameState.anyGameState.enterStateEvent -= restoreVisibility;
        gameObject.SetActive(false);
    }

    private void hideOnDoorBreak(NextRoomDoor _unused)
    {
        hideToPool();
    }
}
