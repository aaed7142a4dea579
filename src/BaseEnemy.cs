using UnityEngine;

/// <summary>
/// A bridge component between scripts.
/// </summary>
public class BaseEnemy : MonoBehaviour
{

    /// <summary>
    /// Repawns near target. Finds target automatically if not set.
    /// </summary>
    public Transform target;
    /// <summary>
    /// Move speed taken back after canceling temp game speed up (when Replaying level).
    /// </summary>
    public float baseMoveSpeed = 5;
    /// <summary>
    /// Optional hookups may be automatically located.
    /// </summary>
    [SerializeField]
    CharacterController controller;
    [SerializeField]
    EnemyHealth healthComponent;
    Transform m_transform;

    /// <summary>
    /// Optional movement component.
    /// </summary>
    IEnemyMovement movement;
    [SerializeField]
    EnemyAlert enemyAlert;

    void Awake () {
        movement = gameObject.GetComponent<IEnemyMovement>();

        m_transform = transform;

        // The player is taken only if it exists at Awake. Otherwise the inspector target stays.
        if (PlayerCharacter.playerTransform != null) {
            target = PlayerCharacter.playerTransform;
        }

        GameModule.exitGame += destroyThis;
        GameModule.gameStarting += destroyThis;

        Vector3 pos = transform.position;
        // Enemies are flattened onto the ground plane.
        pos.y = 0;
        transform.position = pos;
    }

    void Start () {
        // Detached so the former parent's movement or destruction no longer carries this enemy.
        transform.parent = null;
        // Update is held off for 0.5 seconds so other components finish their setup.
        enabled = false;
        // Let others initialize
        Invoke("activate", 0.5f);
    }

    void activate () {
        enabled = true;
    }

    void Update () {
        if (ignoreUpdate()) {
            return;
        }

        // Called every frame before movement and alert are updated.
        healthComponent.restoreHealth();

        // Calculate here so no-recalculation is needed.
        float sqrDistance = Vector3.SqrMagnitude(m_transform.position - target.position);

        // The squared distance is computed once and shared by movement, if any, and alert.
        if (movement != null) {
            movement.updateMovement(sqrDistance);
        }
        enemyAlert.updateAlert(sqrDistance);
    }

    /// <summary>
    /// Skips the frame with no target, during time freeze, or while the game is paused.
    /// </summary>
    bool ignoreUpdate () {
        return target == null
        || PowerupFreeze.isTimeFreezed()
        || (GameModule.isGamePaused());
    }

    void OnDestroy () {
        // Cancels a pending activate.
        CancelInvoke();
        // Unsubscribes so the static events do not call into a destroyed enemy.
        GameModule.exitGame -= destroyThis;
        GameModule.gameStarting -= destroyThis;
    }

    void destroyThis () {
        Destroy(gameObject);
    }

    void OnPrepareScene () {
        destroyThis();
    }
}
