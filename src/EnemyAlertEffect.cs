using UnityEngine;

/// <summary>
/// Received alert events from EnemyAlert and instantiate effect objects.
/// </summary>
public abstract class EnemyAlertEffect : MonoBehaviour {

    [SerializeField]
	EnemyAlert alert;

    /// <summary>
    /// Registers event hooks to EnemyAlert, and disable self.
    /// </summary>
    protected virtual void Awake () {

        // auto-hooksup
        if (alert == null) {
            // Falls back to a component on the same object. If neither exists, subscribing throws.
            alert = gameObject.GetComponent<EnemyAlert>();
        }

        // Hooks are added before deactivating, so handlers still receive alerts while the object
        // is inactive.
        alert.alertEnded += onEnemyAlertEnd;
        alert.alertStarted += onAlertStarted;

        gameObject.SetActive(false);
    }

    protected virtual void onAlertStarted () {
        Debug.Log("alert started");
    }

    protected virtual void onEnemyAlertEnd () {
        Debug.Log("alert ended");
    }
}
