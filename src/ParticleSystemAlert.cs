/*
 * Starts particle emission when an enemy alert begins and, after the alert ends, lets the
 * particles fade out before hiding them.
 */
using UnityEngine;

public class ParticleSystemAlert : EnemyAlertEffect {
    
    [SerializeField]
    ParticleSystem m_particles;

    ParticleSystem.EmissionModule emission;

    protected override void Awake() {
        base.Awake();

        emission = m_particles.emission;
    }

    protected override void onAlertStarted () {
        m_particles.gameObject.SetActive(true);
        emission.enabled = true;
        enabled = true;
    }

    protected override void onEnemyAlertEnd () {
        // Only stops new particles; Update hides the object once the living ones are gone.
        emission.enabled = false;
    }

    void Update() {
        // wait for particle fade out
        if (m_particles.IsAlive() == false) {
            m_particles.gameObject.SetActive(false);
            enabled = false;
        }
    }
}
