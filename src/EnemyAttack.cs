using UnityEngine;

/// <summary>
/// Enemy component that rapidly casts a sphere in time interval to find targets near it, and notifies event hooks of found target.
/// </summary>
public class EnemyAttack : MonoBehaviour {
#pragma warning disable 0108 // Reports wrong warnings about a && name -clash.
    [SerializeField]
    ValvorioAnalytics.CauseOfDeath damageOriginToReport;
    [SerializeField]
	EnemyHealth health;
    [SerializeField]
    SphereCaster caster;
    LayerMask attackMask = 1024;
    public float radius = 1f;


    /// <summary>
    /// Start rapid casting.
    /// </summary>
    void OnEnable() {
        // First cast comes 0.7 seconds after enabling, then every 0.1 seconds. Re-enabling
        // restarts the delay.
        InvokeRepeating("cast", 0.7f, 0.1f);
    }

    /// <summary>
    /// Stop rapid casting.
    /// </summary>
    void OnDisable() {
        CancelInvoke();
    }

    /// <summary>
    /// Casts sphere whose size is radius. Sends event when hits a target (of player layer).
    /// </summary>
    public void cast()
    {
        // No kills while this enemy is harmed, during frenzy or in star mode.
        if (health.harmed || Frenzy.isInFrenzy() || PowerupStarmode.isEnabled) {
            return;
        }

        if (caster.castSphere(radius, attackMask)) {
            // The cause is set before the event, so listeners can read it.
            ValvorioAnalytics.latestCauseOfDeath = damageOriginToReport;
            EventManager.TriggerEvent(ValvorioEvent.PlayerDeath);
            
            // Disabling cancels the repeating cast, so the death is reported once until
            // re-enabled.
            enabled = false;
        }
    }
}
